/*
 * Error texts of the data services. GetDescription returns a member's Description text with each
 * {name} placeholder replaced by the property of that name on args, so
 * Lang.Err_NotExistType.GetDescription(new { type }) names the type that was refused.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CALTAVIA.Entity
{
    public enum Lang
    {
        [Description("数据不存在")]
        Err_NotExistObject = 1,

        [Description("不支持的类型：{type}")]
        Err_NotExistType = 2
    }

    public static class LangExtension_
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDescription(this Lang lang, object args = null)
        {
            var text = lang.Remark();
            if (args != null)
                foreach (var prop in args.GetType().GetProperties())
                    text = text.Replace("{" + prop.Name + "}", System.Convert.ToString(prop.GetValue(args)));
            return text;
        }
    }
}
