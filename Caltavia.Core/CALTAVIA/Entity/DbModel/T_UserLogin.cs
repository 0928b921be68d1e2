/*
 * Maps one sign-in record to the T_UserLogin table: the login's own Guid, the signed-in user's
 * Guid, an IP string, a time and a remark. The rules for these values sit on a companion
 * annotation class. The entity's overrides of the base validation hooks report success without
 * inspecting any field.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace CALTAVIA.Entity.DbModel
{
    [Serializable]
    [Table("T_UserLogin")]
    [MetadataType(typeof(InnerDataAnnotations_T_UserLogin))]
    public class T_UserLogin : BaseEntity<T_UserLogin>
    {
        public Guid UserLoginGuid { get; set; }
        public Guid UserGuid { get; set; }
        public string Ip { get; set; }
        public DateTime Time { get; set; }
        public string Remark { get; set; }

        #region [ConstructorWithProperty Method For T_UserLogin]
        /// <summary>
        /// Leaves both Guids as Guid.Empty, Time as DateTime.MinValue and both strings null.
        /// </summary>
        public T_UserLogin()
        {
        }
        public T_UserLogin(Guid _userLoginGuid, Guid _userGuid, string _ip, DateTime _time, string _remark)
        {
            UserLoginGuid = _userLoginGuid;
            UserGuid = _userGuid;
            Ip = _ip;
            Time = _time;
            Remark = _remark;
        }
        #endregion
        #region [Validation Method For T_UserLogin]
        /// <summary>
        /// Always returns null whatever filter is passed, and leaves isCloned unchanged.
        /// </summary>
        public override object IsValid_(T_UserLogin filter, ref bool isCloned)
        {
            return null;
        }

        public override bool IsValid_()
        {
            return true;
        }

        public override bool IsValid_(Expression<Func<T_UserLogin, object>> filter)
        {
            return true;
        }
        #endregion
    }

    public class InnerDataAnnotations_T_UserLogin
    {
        #region [Check DataAnnotations Method For T_UserLogin]
        [Required]
        public Guid UserLoginGuid { get; set; }
        [Required]
        public Guid UserGuid { get; set; }
        /// <summary>
        /// With Required, a null, empty or whitespace-only Ip fails, and so does one longer than 50
        /// characters; Remark below has the same rule with a 100-character limit.
        /// </summary>
        [StringLength(50)]
        [Required]
        public string Ip { get; set; }
        [Required]
        public DateTime Time { get; set; }
        [StringLength(100)]
        [Required]
        public string Remark { get; set; }
        #endregion
    }
}
