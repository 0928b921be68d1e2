/*
 * Describes one row of the T_RoleToPermission table, linking a role to a permission by holding
 * three Guids. These are the row's own key plus a RoleGuid and a PermissionGuid, named and typed
 * like the keys of T_Role and T_Permission. Each Guid sits in a private field behind a plain
 * property, and the three-argument constructor fills all of them through the setters. The IsValid_
 * overrides return constants, so nothing in this class checks that the referenced role or
 * permission exists or that a pair is not stored twice.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace CALTAVIA.Entity.DbModel
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using CALTAVIA.Entity.Base;
    using CALTAVIA.Entity.Base.Abstract;

    /// <summary>
    /// The attributes are listed in a different order from the other entities, which has no effect,
    /// because Table and MetadataType are looked up by type, not position.
    /// </summary>
    [Serializable]
    [Table("T_RoleToPermission")]
    [MetadataType(typeof(InnerDataAnnotations_T_RoleToPermission))]
    public class T_RoleToPermission : BaseEntity<T_RoleToPermission>
    {
        #region 字段......

        private System.Guid roleToPermissionGuid;

        private System.Guid roleGuid;

        private System.Guid permissionGuid;

        #endregion

        #region 属性......

        public System.Guid RoleToPermissionGuid
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return roleToPermissionGuid;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                roleToPermissionGuid = value;
            }
        }

        public System.Guid RoleGuid
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return roleGuid;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                roleGuid = value;
            }
        }

        public System.Guid PermissionGuid
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return permissionGuid;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                permissionGuid = value;
            }
        }
        #endregion
        #region 构造器......

        /// <summary>
        /// T_RoleToPermission
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T_RoleToPermission()
        {
        }

        /// <summary>
        /// T_RoleToPermission
        /// </summary>
        /// <param name="_roleToPermissionGuid"></param>
        /// <param name="_roleGuid"></param>
        /// <param name="_permissionGuid"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T_RoleToPermission(System.Guid _roleToPermissionGuid, System.Guid _roleGuid, System.Guid _permissionGuid)
        {
            // Three arguments of the same Guid type can be passed in the wrong order without a
            // compile error, for example a role Guid in the permission slot. The constructor
            // stores them exactly as positioned.
            RoleToPermissionGuid = _roleToPermissionGuid;
            RoleGuid = _roleGuid;
            PermissionGuid = _permissionGuid;
        }
        #endregion

        /// <summary>
        /// IsValid
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="isCloned"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object IsValid_(T_RoleToPermission filter, ref bool isCloned)
        {
            // Returns null for any filter, and isCloned is not written.
            return null;
        }

        /// <summary>
        /// IsValid
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsValid_()
        {
            // Both remaining overloads return true without reading the instance or the filter.
            return true;
        }

        /// <summary>
        /// IsValid
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsValid_(Expression<Func<T_RoleToPermission, object>> filter)
        {
            return true;
        }
    }
}
