/*
 * Extension methods that turn a DataTable into a typed list and a sequence of entities back into a
 * DataTable; as written, both return null for any input.
 */
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;

namespace System
{
    /// <summary>
    /// 需注意：由于涉及的dynamic动态类型转换有不确定性
    /// DataTable.ToList<List> 和 EntityProperty列表 的 属性映射是按顺序对应的，而非列名（因为列名可能会修改）
    /// 由此，对Table转化Entity 或 List<Entity>时,应注意Table的列顺序需跟Entity的属性顺序对应
    /// </summary>
    public static class DataTransform_
    {
        /// <summary>
        /// The new() constraint requires T to have a public parameterless constructor; nocache does
        /// not change the null result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<T> ToListWithNew<T>(this DataTable dt, bool nocache = false) where T : new()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable ToTableWithNew<T>(this IEnumerable<T> entityList, bool ignoreKey = false,
            List<string> ignoreProps = null, bool nocache = false)
        {
            return null;}
    }
}
