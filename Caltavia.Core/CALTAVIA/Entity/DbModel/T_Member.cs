/*
 * Defines the member account record mapped to the T_Member table, together with a separate class
 * holding its validation rules. MetadataType links the two, so the rules sit on
 * InnerDataAnnotations_T_Member's same-named properties rather than on the entity itself. A
 * property added to one class needs a matching entry in the other. The three IsValid_ overrides do
 * no checking of their own.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace CALTAVIA.Entity.DbModel
{
    [Serializable]
    [Table("T_Member")]
    [MetadataType(typeof(InnerDataAnnotations_T_Member))]
    public class T_Member : BaseEntity<T_Member>
    {
        #region Model
        /// <summary>
        /// 会员主键
        /// </summary>
		public Guid MemberGuid { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Nickname { get; set; }
        public int Status { get; set; }
        public string Remark { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
		public string AccountEmail { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
		public string AccountMobile { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
		public DateTime CreateTime { get; set; }
        #endregion Model

        #region Constructor Func
        public T_Member()
        {
        }

        /// <summary>
        /// Copies each argument into its property in one step and checks none of them, so limits
        /// such as the 50-character Username apply only where the metadata attributes are enforced.
        /// </summary>
        public T_Member(Guid _memberGuid, string _username, string _password, string _nickname, int _status, string _remark, string _accountEmail, string _accountMobile, DateTime _createTime)
        {
            MemberGuid = _memberGuid;
            Username = _username;
            Password = _password;
            Nickname = _nickname;
            Status = _status;
            Remark = _remark;
            AccountEmail = _accountEmail;
            AccountMobile = _accountMobile;
            CreateTime = _createTime;
        }
        #endregion Constructor Func

        #region Override Func
        /// <summary>
        /// Always returns null and never assigns isCloned, so the caller's flag keeps whatever
        /// value it passed in.
        /// </summary>
        public override object IsValid_(T_Member filter, ref Boolean isCloned)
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
        public override bool IsValid_(Expression<Func<T_Member, object>> filter)
        {
            // Returns true whatever the filter expression selects; the filter is never evaluated.
            return true;
        }
        #endregion Override Func
    }

    /// <summary>
    /// T_Member
    /// </summary>
    public class InnerDataAnnotations_T_Member
    {
        #region Model
        /// <summary>
        /// 会员主键
        /// </summary>
        [Required]
        public Guid MemberGuid { get; set; }
        /// <summary>
        /// Username must be present and at most 50 characters; a 51-character name fails the
        /// StringLength check.
        /// </summary>
        [StringLength(50), Required]
        public string Username { get; set; }
        [Required, StringLength(100)]
        public string Password { get; set; }
        [Required, StringLength(30)]
        public string Nickname { get; set; }
        [Required]
        public int Status { get; set; }
        /// <summary>
        /// Required rejects null and, by default, an empty string, so a member with Remark = ""
        /// fails validation even though the field is a free-form note.
        /// </summary>
        [StringLength(100), Required]
        public string Remark { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        [StringLength(50), Required]
        public string AccountEmail { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        [Required, StringLength(20)]
        public string AccountMobile { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        [Required]
        public DateTime CreateTime { get; set; }
        #endregion Model
    }
}
