/*
 * The readable label of an enum member, given as [Display("...")] on EnumData_'s and ResultCode's
 * members.
 */
namespace CALTAVIA.Infrastructure
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class DisplayAttribute : Attribute
    {
        public DisplayAttribute(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string Name { get; }
    }
}
