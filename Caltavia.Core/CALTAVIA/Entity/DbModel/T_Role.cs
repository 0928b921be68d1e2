/*
 * Describes one role row for the T_Role table: a Guid key, a name, integer Level, Type and Sort
 * values, a remark and a creation time. Each value is kept in a private field behind a get/set
 * property that only stores or returns it. The seven-argument constructor sets every property
 * through its setter, while the parameterless one leaves everything at defaults for later
 * assignment. Rules such as the ten-character name limit live on InnerDataAnnotations_T_Role and
 * reach the entity by property name through MetadataType. The IsValid_ overrides ignore their
 * arguments and return constant results.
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
    /// Table fixes the table name as T_Role, MetadataType names the companion class, and
    /// Serializable lets formatters copy the private fields.
    /// </summary>
    [Serializable]
    [MetadataType(typeof(InnerDataAnnotations_T_Role))]
    [Table("T_Role")]
    public class T_Role : BaseEntity<T_Role>
    {
        #region 字段......

        /// <summary>
        /// A fresh T_Role from the parameterless constructor has a null roleName and remark, zero
        /// level, type and sort, and DateTime.MinValue as createTime.
        /// </summary>
        private System.Guid roleGuid;

        private string roleName;

        /// <summary>
        /// Level, type and sort accept any int. No range is enforced in this file, so negative
        /// values are kept.
        /// </summary>
        private int level;

        private int type;

        private int sort;

        private string remark;

        private System.DateTime createTime;

        #endregion

        #region 属性......

        public System.Guid RoleGuid
        {
            // Like every accessor here, it is marked NoInlining so the JIT keeps it as a separate
            // call. Otherwise it is a plain field read or write.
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

        public string RoleName
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return roleName;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                roleName = value;
            }
        }

        public int Level
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return level;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                level = value;
            }
        }

        public int Type
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return type;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                type = value;
            }
        }

        public int Sort
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sort;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                sort = value;
            }
        }

        public string Remark
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return remark;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                remark = value;
            }
        }

        public System.DateTime CreateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return createTime;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                createTime = value;
            }
        }

        #endregion
        #region 构造器......

        /// <summary>
        /// T_Role
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T_Role()
        {
        }

        /// <summary>
        /// T_Role
        /// </summary>
        /// <param name="_roleGuid"></param>
        /// <param name="_roleName"></param>
        /// <param name="_level"></param>
        /// <param name="_type"></param>
        /// <param name="_sort"></param>
        /// <param name="_remark"></param>
        /// <param name="_createTime"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T_Role(System.Guid _roleGuid, string _roleName, int _level, int _type, int _sort, string _remark, System.DateTime _createTime)
        {
            // The assignments run through the setters in declaration order, but each setter only
            // stores, so reordering changes nothing. A 15-character _roleName is kept even though
            // the companion limits RoleName to 10.
            RoleGuid = _roleGuid;
            RoleName = _roleName;
            Level = _level;
            Type = _type;
            Sort = _sort;
            Remark = _remark;
            CreateTime = _createTime;
        }
        #endregion

        /// <summary>
        /// IsValid
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="isCloned"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object IsValid_(T_Role filter, ref bool isCloned)
        {
            // Returns null whatever the filter, and isCloned is left as the caller passed it.
            return null;
        }

        /// <summary>
        /// IsValid
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsValid_()
        {
            // Constant true, and the role's fields play no part.
            return true;
        }

        /// <summary>
        /// IsValid
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsValid_(Expression<Func<T_Role, object>> filter)
        {
            // The filter expression is never evaluated, so any expression, or null, gives true.
            return true;
        }
    }

    /// <summary>
    /// Supplies T_Role's validation attributes through MetadataType. Property names here must stay
    /// identical to T_Role's for each rule to attach. The backing fields merely mirror the
    /// entity's.
    /// </summary>
    public class InnerDataAnnotations_T_Role
    {
        #region 字段......

        private System.Guid roleGuid;

        private string roleName;

        private int level;

        private int type;

        private int sort;

        private string remark;

        private System.DateTime createTime;

        #endregion
        #region 属性......

        /// <summary>
        /// Required can never fail on a non-nullable Guid, and the same is true of Level, Type,
        /// Sort and CreateTime below.
        /// </summary>
        [Required]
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

        /// <summary>
        /// StringLength(10) caps the name at ten characters and Required rejects null or blank
        /// text. "Admin" (5 characters) passes, "Administrator" (13) fails the length rule, and "
        /// " fails Required.
        /// </summary>
        [StringLength(10)]
        [Required]
        public string RoleName
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return roleName;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                roleName = value;
            }
        }

        [Required]
        public int Level
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return level;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                level = value;
            }
        }

        [Required]
        public int Type
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return type;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                type = value;
            }
        }

        [Required]
        public int Sort
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sort;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                sort = value;
            }
        }

        /// <summary>
        /// Up to 100 characters and not blank. An empty remark fails Required even though it is
        /// within the length limit.
        /// </summary>
        [StringLength(100)]
        [Required]
        public string Remark
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return remark;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                remark = value;
            }
        }

        [Required]
        public System.DateTime CreateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return createTime;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                createTime = value;
            }
        }

        #endregion
    }
}
