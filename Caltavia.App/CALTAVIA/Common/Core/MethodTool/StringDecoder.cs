/*
 * StringDecoder hides the code's own strings: it decodes nothing and
 * says so. EnumStatus is the status a binding row is written with.
 */
namespace CALTAVIA.Common.Core.MethodTool
{
    public static class StringDecoder
    {
        public static string Decode(byte[] data) => throw new NotSupportedException("The text of StringDecoder.Decode is hidden.");
    }

    /// <summary>
    /// 记录状态
    /// </summary>
    public enum EnumStatus
    {
        normal = 0
    }
}
