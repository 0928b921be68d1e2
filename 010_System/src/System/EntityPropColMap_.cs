/*
 * Describes entity properties as a per-type list of entries, each pairing a property, its column
 * type and a key flag, with one thread-safe dictionary shared by all callers. Get and the private
 * EntityProp_Register both return null as written, so nothing in the code fills the dictionary.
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
        /// Describes one entity property; every accessor ignores its backing field, with the
        /// getters returning fixed values and the setters discarding what they receive.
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
                get { return null; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { }
            }

            private Type propTypeCol;
            /// <summary>
            /// 属性类型映射对应的db列类型
            /// </summary>
            public Type Prop_Type_Col
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return null; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { }
            }

            private bool isKeyMark;
            /// <summary>
            /// 属性是否为键值标记
            /// </summary>
            public bool IsKeyMark
            {
                // Reads as true for every entry, whatever was assigned.
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return true; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { }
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
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<EntityPropColMap_.EntityPropCol> EntityProp_Register(Type o)
        {
            return null;
        }
    }
}
