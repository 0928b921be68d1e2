/*
 * Converts DataTable rows into typed lists. The needed IDataRecord methods are looked up by
 * reflection once, at type initialization, and a per-type delegate cache is declared, though
 * ToList returns null as written.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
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
        private static readonly MethodInfo DataReaderHasColumnMethodInfo = typeof(IDataRecord).GetMethod("get_Item", new Type[] { typeof(int) });
        private static readonly MethodInfo DataReaderIsDBNullMethodInfo = typeof(IDataRecord).GetMethod("IsDBNull", new Type[] { typeof(int) });
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<T> ToList<T>(DataTable dt)
        {
            return null;
        }

        /// <summary>
        /// Keyed by Type, so it holds at most one Delegate per element type.
        /// </summary>
        private static ConcurrentDictionary<Type, Delegate> ListCacheT_ = new ConcurrentDictionary<Type, Delegate>();
    }
}
