/*
 * Extension methods that turn a DataTable into a typed list and a sequence of entities back into a
 * DataTable, over the property list of EntityPropColMap_ (cached per type unless nocache).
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
        /// The new() constraint requires T to have a public parameterless constructor; column i
        /// fills the entity's property i, a DBNull leaves it as the constructor set it
        /// (DataTableTransform.ToList).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<T> ToListWithNew<T>(this DataTable dt, bool nocache = false) where T : new()
        {
            return CALTAVIA.Infrastructure.DataTableTransform.ToList<T>(dt, nocache);
        }

        /// <summary>
        /// One column per property of T, in property order and typed as EntityPropCol.Prop_Type_Col;
        /// ignoreKey leaves out the [Key] properties, ignoreProps the properties it names.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable ToTableWithNew<T>(this IEnumerable<T> entityList, bool ignoreKey = false,
            List<string> ignoreProps = null, bool nocache = false)
        {
            var cols = EntityPropColMap_.Get(typeof(T), nocache)
                .Where(c => !(ignoreKey && c.IsKeyMark) && (ignoreProps == null || !ignoreProps.Contains(c.Prop.Name))).ToList();
            var dt = new DataTable(typeof(T).Name);
            foreach (var c in cols)
                dt.Columns.Add(c.Prop.Name, c.Prop_Type_Col);
            foreach (T en in entityList)
            {
                DataRow row = dt.NewRow();
                foreach (var c in cols)
                    row[c.Prop.Name] = c.Prop.GetValue(en) ?? DBNull.Value;
                dt.Rows.Add(row);
            }
            return dt;
        }
    }
}
