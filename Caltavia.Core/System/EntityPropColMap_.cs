/*
 * Describes entity properties as a per-type list of entries, each pairing a property, its column
 * type and a key flag, with one thread-safe dictionary shared by all callers. Get registers a type
 * on its first call (public read/write instance properties, in declaration order; a [Key] property
 * is a key mark; a Nullable<T> property maps to a column of T) and reads the cache after that.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace System
{
    /// <summary>
    /// Entity实体属性信息列表，可增强为动态的程序化类型
    /// </summary>
    public class EntityPropColMap_
    {
        /// <summary>
        /// Describes one entity property; each accessor reads and writes its backing field.
        /// </summary>
        public class EntityPropCol
        {
            private PropertyInfo prop;
            /// <summary>
            /// 属性信息
            /// </summary>
            public PropertyInfo Prop
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return prop; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { prop = value; }
            }

            private Type propTypeCol;
            /// <summary>
            /// 属性类型映射对应的db列类型
            /// </summary>
            public Type Prop_Type_Col
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return propTypeCol; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { propTypeCol = value; }
            }

            private bool isKeyMark;
            /// <summary>
            /// 属性是否为键值标记
            /// </summary>
            public bool IsKeyMark
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return isKeyMark; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { isKeyMark = value; }
            }
        }

        /// <summary>
        /// Keyed by RuntimeTypeHandle, so there is one entry per runtime type, and concurrent
        /// callers can read and add without external locking.
        /// </summary>
        static ConcurrentDictionary<RuntimeTypeHandle, List<EntityPropColMap_.EntityPropCol>> typeDictionary = new ConcurrentDictionary<RuntimeTypeHandle, List<EntityPropColMap_.EntityPropCol>>();
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<EntityPropColMap_.EntityPropCol> Get(Type ty, bool nocache = false)
        {
            if (nocache)
                return EntityProp_Register(ty);
            return typeDictionary.GetOrAdd(ty.TypeHandle, _ => EntityProp_Register(ty));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<EntityPropColMap_.EntityPropCol> EntityProp_Register(Type type)
        {
            var list = new List<EntityPropColMap_.EntityPropCol>();
            foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanRead || !p.CanWrite || p.GetIndexParameters().Length > 0)
                    continue;
                list.Add(new EntityPropCol
                {
                    Prop = p,
                    Prop_Type_Col = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType,
                    IsKeyMark = p.IsDefined(typeof(KeyAttribute), true),
                });
            }
            return list;
        }
    }
}
