/*
 * Describes one permission row for the T_Permission table as a plain data holder: seven private
 * fields, each exposed through a get/set property whose accessors only read or write that field.
 * Values arrive either one at a time through the setters or all at once through the seven-argument
 * constructor, which routes each argument through its setter. Length and required rules are not
 * checked here. They sit on InnerDataAnnotations_T_Permission, which is joined to this class by
 * property name through MetadataType. The three IsValid_ overrides ignore their arguments and
 * return fixed results, so they never reject an instance.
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
    /// Serializable lets formatters that honour the attribute copy the private fields. Table fixes
    /// the table name as T_Permission. MetadataType points validators that read it at the companion
    /// class, whose property names must match these exactly.
    /// </summary>
    [Serializable]
    [MetadataType(typeof(InnerDataAnnotations_T_Permission))]
    [Table("T_Permission")]
    public class T_Permission : BaseEntity<T_Permission>
    {
        #region 字段......

        /// <summary>
        /// The backing fields hold state with no checks. An instance built with the parameterless
        /// constructor starts with null strings, zero ints and DateTime.MinValue for createTime.
        /// </summary>
        private System.Guid permissionGuid;

        private string code;

        private string superiorCode;

        private int sort;

        private int status;

        private string remark;

        private System.DateTime createTime;

        #endregion

        #region 属性......

        public System.Guid PermissionGuid
        {
            // NoInlining keeps the JIT from inlining this accessor, so every read and write of the
            // property stays a real method call. The same holds for every accessor in the file.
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

        public string Code
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return code;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                code = value;
            }
        }

        public string SuperiorCode
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return superiorCode;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                superiorCode = value;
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

        public int Status
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return status;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                status = value;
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
        /// T_Permission
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T_Permission()
        {
        }

        /// <summary>
        /// T_Permission
        /// </summary>
        /// <param name="_permissionGuid"></param>
        /// <param name="_code"></param>
        /// <param name="_superiorCode"></param>
        /// <param name="_sort"></param>
        /// <param name="_status"></param>
        /// <param name="_remark"></param>
        /// <param name="_createTime"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T_Permission(System.Guid _permissionGuid, string _code, string _superiorCode, int _sort, int _status, string _remark, System.DateTime _createTime)
        {
            // Each argument goes through its property setter rather than straight to the field.
            // The setters only store, so the order of these seven assignments has no effect and
            // nothing is trimmed or checked. For example, a 60-character _code is stored as is,
            // even though the companion class allows at most 50.
            PermissionGuid = _permissionGuid;
            Code = _code;
            SuperiorCode = _superiorCode;
            Sort = _sort;
            Status = _status;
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
        public override object IsValid_(T_Permission filter, ref bool isCloned)
        {
            // Returns null whatever filter is passed, null included. It never assigns isCloned, so
            // the caller's flag keeps the value it had before the call.
            return null;
        }

        /// <summary>
        /// IsValid
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsValid_()
        {
            // Always true, regardless of the field contents.
            return true;
        }

        /// <summary>
        /// IsValid
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsValid_(Expression<Func<T_Permission, object>> filter)
        {
            // The expression is neither compiled nor inspected, so the result is true for any
            // filter, null included.
            return true;
        }
    }

    /// <summary>
    /// Carries validation attributes for T_Permission through MetadataType. Its attributes reach
    /// the entity only through matching property names, so a rename has to be made on both classes.
    /// Its own fields and accessors just mirror the entity's.
    /// </summary>
    public class InnerDataAnnotations_T_Permission
    {
        #region 字段......

        private System.Guid permissionGuid;

        private string code;

        private string superiorCode;

        private int sort;

        private int status;

        private string remark;

        private System.DateTime createTime;

        #endregion
        #region 属性......

        /// <summary>
        /// Required passes for any Guid, because a non-nullable value type is never null. The same
        /// holds for Sort, Status and CreateTime, so these four attributes reject no value.
        /// </summary>
        [Required]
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

        /// <summary>
        /// Required rejects null, empty or all-whitespace text by default, and StringLength(50)
        /// rejects anything longer than 50 characters. "A01" passes, a blank string fails Required,
        /// and a 51-character code fails the length rule.
        /// </summary>
        [StringLength(50)]
        [Required]
        public string Code
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return code;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                code = value;
            }
        }

        /// <summary>
        /// Same two rules as Code, so even an entry with nothing above it must carry a non-blank
        /// superior code of at most 50 characters.
        /// </summary>
        [StringLength(50)]
        [Required]
        public string SuperiorCode
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return superiorCode;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                superiorCode = value;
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

        [Required]
        public int Status
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return status;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                status = value;
            }
        }

        /// <summary>
        /// Remark allows up to 100 characters but, being Required, cannot be left empty or blank,
        /// so some text must always be stored.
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
