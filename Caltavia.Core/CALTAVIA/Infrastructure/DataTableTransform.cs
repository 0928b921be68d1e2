/*
 * Converts DataTable rows into typed lists. The needed IDataRecord methods are looked up by
 * reflection once, at type initialization; each element type gets one compiled reader delegate,
 * kept in a per-type cache (nocache builds one afresh, over an uncached property list). Column i
 * fills property i of EntityPropColMap_'s list (the order rule of DataTransform_); a DBNull or a
 * missing column leaves the property as the constructor set it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace CALTAVIA.Infrastructure
{
    /// <summary>
    /// DataTable -> List<> 通用类-表-模型 映射处理
    /// </summary>
    public class DataTableTransform
    {
        /// <summary>
        /// Holds the getter of the int indexer of IDataRecord.
        /// </summary>
        private static readonly MethodInfo DataReaderGetItemMethodInfo = typeof(IDataRecord).GetMethod("get_Item", new Type[] { typeof(int) });
        private static readonly MethodInfo DataReaderIsDBNullMethodInfo = typeof(IDataRecord).GetMethod("IsDBNull", new Type[] { typeof(int) });
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<T> ToList<T>(DataTable dt, bool nocache = false)
        {
            var load = nocache ? BuildLoader<T>(true) : (Func<IDataRecord, T>)ListCacheT_.GetOrAdd(typeof(T), _ => BuildLoader<T>(false));
            var list = new List<T>(dt.Rows.Count);
            using (DataTableReader reader = dt.CreateDataReader())
            {
                while (reader.Read())
                    list.Add(load(reader));
            }
            return list;
        }

        /// <summary>
        /// record => { var en = new T(); if (i &lt; record.FieldCount &amp;&amp; !record.IsDBNull(i)) en.P_i = (P)Convert.ChangeType(record[i], Col_i); ... return en; }
        /// </summary>
        private static Func<IDataRecord, T> BuildLoader<T>(bool nocache)
        {
            ParameterExpression record = Expression.Parameter(typeof(IDataRecord), "record");
            ParameterExpression en = Expression.Variable(typeof(T), "en");
            var body = new List<Expression> { Expression.Assign(en, Expression.New(typeof(T))) };
            MethodInfo changeType = typeof(Convert).GetMethod(nameof(Convert.ChangeType), new Type[] { typeof(object), typeof(Type) });
            Expression fieldCount = Expression.Property(record, typeof(IDataRecord).GetProperty(nameof(IDataRecord.FieldCount)));
            List<EntityPropColMap_.EntityPropCol> props = EntityPropColMap_.Get(typeof(T), nocache);
            for (int i = 0; i < props.Count; i++)
            {
                Expression index = Expression.Constant(i);
                Expression value = Expression.Call(changeType, Expression.Call(record, DataReaderGetItemMethodInfo, index), Expression.Constant(props[i].Prop_Type_Col));
                body.Add(Expression.IfThen(
                    Expression.AndAlso(Expression.LessThan(index, fieldCount), Expression.Not(Expression.Call(record, DataReaderIsDBNullMethodInfo, index))),
                    Expression.Assign(Expression.Property(en, props[i].Prop), Expression.Convert(value, props[i].Prop.PropertyType))));
            }
            body.Add(en);
            return Expression.Lambda<Func<IDataRecord, T>>(Expression.Block(new[] { en }, body), record).Compile();
        }

        /// <summary>
        /// Keyed by Type, so it holds at most one Delegate per element type.
        /// </summary>
        private static ConcurrentDictionary<Type, Delegate> ListCacheT_ = new ConcurrentDictionary<Type, Delegate>();
    }
}
