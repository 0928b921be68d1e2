/*
 * Defines a login record for a member, mapped to the T_MemberLogin table, plus a metadata class
 * carrying its validation rules. MemberGuid holds the key of the member who logged in, and
 * MetadataType ties the entity to InnerDataAnnotations_T_MemberLogin by property name. As with the
 * member record, the IsValid_ overrides perform no checks.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace CALTAVIA.Entity.DbModel
{
    [Serializable]
    [Table("T_MemberLogin")]
    [MetadataType(typeof(InnerDataAnnotations_T_MemberLogin))]
    public class T_MemberLogin : BaseEntity<T_MemberLogin>
    {
        #region Model
        /// <summary>
        /// 登录主键
        /// </summary>
		public Guid MemberLoginGuid { get; set; }
        /// <summary>
        /// 会员主键
        /// </summary>
		public Guid MemberGuid { get; set; } 
        /// <summary>
        /// 登录Ip
        /// </summary>
		public string Ip { get; set; }
        /// <summary>
        /// 登录时间
        /// </summary>
		public DateTime Time { get; set; }
        public string Remark { get; set; }
        #endregion Model

        #region Constructor Func
        public T_MemberLogin()
        {
        }

        /// <summary>
        /// Assigns all five fields as given without checks; for example, a 60-character Ip is
        /// accepted here even though the metadata limits it to 50.
        /// </summary>
        public T_MemberLogin(Guid _memberLoginGuid, Guid _memberGuid, string _ip, DateTime _time, string _remark)
        {
            MemberLoginGuid = _memberLoginGuid;
            MemberGuid = _memberGuid;
            Ip = _ip;
            Time = _time;
            Remark = _remark;
        }
        #endregion Constructor Func

        #region Override Func
        /// <summary>
        /// Always returns null and leaves isCloned untouched.
        /// </summary>
        public override object IsValid_(T_MemberLogin filter, ref Boolean isCloned)
        {
            return null;
        }

        /// <summary>
        /// Is Valid_
        /// </summary>
        /// <returns></returns>
        public override bool IsValid_()
        {
            return true;
        }


        /// <summary>
        /// Is Valid_
        /// </summary>
        /// <returns></returns>
        public override bool IsValid_(Expression<Func<T_MemberLogin, object>> filter)
        {
            // Returns true without evaluating the filter.
            return true;
        }
        #endregion Override Func
    }

    /// <summary>
    /// T_MemberLogin
    /// </summary>
    public class InnerDataAnnotations_T_MemberLogin
    {
        #region Model
        /// <summary>
        /// 登录主键
        /// </summary>
        [Required]
        public Guid MemberLoginGuid { get; set; }
        /// <summary>
        /// 会员主键
        /// </summary>
        [Required]
        public Guid MemberGuid { get; set; }
        /// <summary>
        /// 登录Ip
        /// </summary>
        [StringLength(50), Required]
        public string Ip { get; set; }
        /// <summary>
        /// 登录时间
        /// </summary>
        [Required]
        public DateTime Time { get; set; }
        /// <summary>
        /// Remark is required, so every login record needs a non-empty note of at most 100
        /// characters.
        /// </summary>
        [StringLength(100), Required]
        public string Remark { get; set; }
        #endregion Model
    }
}
