/*
 * Maps one user-to-role link to the T_UserToRole table as three Guids: the link's own key, the
 * user and the role. Data-annotation rules sit on a companion class, and the entity's validation
 * overrides accept every instance without checking its fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace CALTAVIA.Entity.DbModel
{
    [Serializable]
    [Table("T_UserToRole")]
    [MetadataType(typeof(InnerDataAnnotations_T_UserToRole))]
    public class T_UserToRole : BaseEntity<T_UserToRole>
    {
        public Guid UserToRoleGuid { get; set; }
        public Guid UserGuid { get; set; }
        public Guid RoleGuid { get; set; }

        #region [ConstructorWithProperty Method For T_UserToRole]
        /// <summary>
        /// Leaves all three Guids as Guid.Empty until they are set.
        /// </summary>
        public T_UserToRole()
        {
        }
        public T_UserToRole(Guid _userToRoleGuid, Guid _userGuid, Guid _roleGuid)
        {
            UserToRoleGuid = _userToRoleGuid;
            UserGuid = _userGuid;
            RoleGuid = _roleGuid;
        }
        #endregion
        #region [Validation Method For T_UserToRole]
        /// <summary>
        /// Always returns null and never assigns isCloned.
        /// </summary>
        public override object IsValid_(T_UserToRole filter, ref bool isCloned)
        {
            return null;
        }

        public override bool IsValid_()
        {
            return true;
        }

        public override bool IsValid_(Expression<Func<T_UserToRole, object>> filter)
        {
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Holds only Required rules, under the same property names as the entity; the MetadataType
    /// attribute on T_UserToRole points here.
    /// </summary>
    public class InnerDataAnnotations_T_UserToRole
    {
        #region [Check DataAnnotations Method For T_UserToRole]
        [Required]
        public Guid UserToRoleGuid { get; set; }
        [Required]
        public Guid UserGuid { get; set; }
        [Required]
        public Guid RoleGuid { get; set; }
        #endregion
    }
}
