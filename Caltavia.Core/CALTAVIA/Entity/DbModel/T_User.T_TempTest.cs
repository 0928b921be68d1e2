/*
 * Defines a user account entity and a temporary test entity, each mapped to a named table, plus
 * companion classes that carry required-field and length rules for users, test records and
 * role-to-permission links. Each entity overrides the three IsValid_ members from BaseEntity, and
 * here all of them accept any input without inspecting it. The length and required rules live only
 * in the InnerDataAnnotations classes. MetadataType ties those classes to an entity by matching
 * property names, so a name must be kept the same on both sides.
 */
using CALTAVIA.Entity.DbModel;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace CALTAVIA.Entity.DbModel
{
  /// <summary>
  /// Its validation rules come from InnerDataAnnotations_T_User. For example, a 51-character
  /// Username breaks the 50-character limit.
  /// </summary>
  [Serializable]
  [Table("T_User")]
  [MetadataType(typeof(InnerDataAnnotations_T_User))]
  public class T_User : BaseEntity<T_User>
  {
    /// <summary>
    /// 用户GUID
    /// </summary>
    public Guid UserGuid { get; set; }

    /// <summary>
    /// 用户名
    /// </summary>
    public string Username { get; set; }

    /// <summary>
    /// 密码
    /// </summary>
    public string Password { get; set; }

    /// <summary>
    /// 昵称
    /// </summary>
    public string Nickname { get; set; }

    /// <summary>
    /// 状态
    /// </summary>
    public int Status { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    public string Remark { get; set; }

    /// <summary>
    /// 类型：平台账户[用于平台的登陆，如管理员账号]
    /// </summary>
    public int Type { get; set; }

    /// <summary>
    /// 排序值
    /// </summary>
    public int Sort { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    public DateTime CreateTime { get; set; }

    #region Ctor
    public T_User()
    {
    }

    /// <summary>
    /// Copies each argument into its property without checks, so a null or overlong string is
    /// caught only when the annotation rules are evaluated.
    /// </summary>
    public T_User(Guid _userGuid, string _username, string _password, string _nickname, int _status, string _remark, int _type, int _sort, DateTime _createTime)
    {
      UserGuid = _userGuid;
      Username = _username;
      Password = _password;
      Nickname = _nickname;
      Status = _status;
      Remark = _remark;
      Type = _type;
      Sort = _sort;
      CreateTime = _createTime;
    }
    #endregion

    #region RowFilter
    /// <summary>
    /// Always returns null and leaves isCloned unchanged, whatever filter is passed.
    /// </summary>
    public override object IsValid_(T_User filter, ref bool isCloned)
    {
      return null;
    }
    #endregion

    #region FieldFilter
    /// <summary>
    /// Always returns true and does not consult the annotation rules, so a record with null
    /// required strings still passes here.
    /// </summary>
    public override bool IsValid_()
    {
      return true;
    }

    /// <summary>
    /// Ignores which field the expression selects and returns true for all of them.
    /// </summary>
    public override bool IsValid_(Expression<Func<T_User, object>> filter)
    {
      return true;
    }
    #endregion
  }

  /// <summary>
  /// These properties exist only to carry attributes and are never assigned. Required on a string
  /// rejects null, empty or whitespace by default, so Remark must hold text. Guid, int and DateTime
  /// can never be null, so Required is always met for them, even by Guid.Empty or a Status of 0.
  /// </summary>
  public class InnerDataAnnotations_T_User
  {
    #region Primitive Properties

    /// <summary>
    /// 用户GUID
    /// </summary>
    [Required]
    public Guid UserGuid { get; set; }

    /// <summary>
    /// 用户名
    /// </summary>
    [StringLength(50)]
    [Required]
    public string Username { get; set; }

    /// <summary>
    /// 密码
    /// </summary>
    [StringLength(100)]
    [Required]
    public string Password { get; set; }

    /// <summary>
    /// 昵称
    /// </summary>
    [StringLength(30)]
    [Required]
    public string Nickname { get; set; }

    /// <summary>
    /// 状态
    /// </summary>
    [Required]
    public int Status { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    [StringLength(100)]
    [Required]
    public string Remark { get; set; }

    /// <summary>
    /// 类型：平台账户[用于平台的登陆，如管理员账号]
    /// </summary>
    [Required]
    public int Type { get; set; }

    /// <summary>
    /// 排序值
    /// </summary>
    [Required]
    public int Sort { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    [Required]
    public DateTime CreateTime { get; set; }

    #endregion
  }

  /// <summary>
  /// EndTime is the only nullable property, so it is the one field a caller may leave unset.
  /// </summary>
  [Serializable]
  [Table("T_TempTest")]
  [MetadataType(typeof(InnerDataAnnotations_T_TempTest))]
  public class T_TempTest : BaseEntity<T_TempTest>
  {
    /// <summary>
    /// 临时测试GUID
    /// </summary>
    public Guid TempTestGuid { get; set; }

    /// <summary>
    /// 编码
    /// </summary>
    public string Code { get; set; }

    /// <summary>
    /// 内容
    /// </summary>
    public string Content { get; set; }

    /// <summary>
    /// 类型
    /// </summary>
    public int Type { get; set; }

    /// <summary>
    /// 比率
    /// </summary>
    public decimal Ratio { get; set; }

    /// <summary>
    /// 开始时间
    /// </summary>
    public DateTime BeginTime { get; set; }

    /// <summary>
    /// 结束时间
    /// </summary>
    public DateTime? EndTime { get; set; }

    #region Ctor
    public T_TempTest()
    {
    }

    /// <summary>
    /// EndTime may be passed as null; the other values are copied unchanged.
    /// </summary>
    public T_TempTest(Guid _tempTestGuid, string _code, string _content, int _type, decimal _ratio, DateTime _beginTime, DateTime? _endTime)
    {
      TempTestGuid = _tempTestGuid;
      Code = _code;
      Content = _content;
      Type = _type;
      Ratio = _ratio;
      BeginTime = _beginTime;
      EndTime = _endTime;
    }
    #endregion

    #region RowFilter
    /// <summary>
    /// Same behaviour as in T_User: the method returns null and isCloned is untouched.
    /// </summary>
    public override object IsValid_(T_TempTest filter, ref bool isCloned)
    {
      return null;
    }
    #endregion

    #region FieldFilter
    /// <summary>
    /// Always true, independent of the field values.
    /// </summary>
    public override bool IsValid_()
    {
      return true;
    }

    /// <summary>
    /// The selected field is not inspected; the result is always true.
    /// </summary>
    public override bool IsValid_(Expression<Func<T_TempTest, object>> filter)
    {
      return true;
    }
    #endregion
  }

  /// <summary>
  /// Code allows at most 20 characters and Content at most 200. EndTime has no attribute, so null
  /// passes, and no rule compares it with BeginTime.
  /// </summary>
  public class InnerDataAnnotations_T_TempTest
  {
    #region Primitive Properties

    /// <summary>
    /// 临时测试GUID
    /// </summary>
    [Required]
    public Guid TempTestGuid { get; set; }

    /// <summary>
    /// 编码
    /// </summary>
    [StringLength(20)]
    [Required]
    public string Code { get; set; }

    /// <summary>
    /// 内容
    /// </summary>
    [StringLength(200)]
    [Required]
    public string Content { get; set; }

    /// <summary>
    /// 类型
    /// </summary>
    [Required]
    public int Type { get; set; }

    /// <summary>
    /// 比率
    /// </summary>
    [Required]
    public decimal Ratio { get; set; }

    /// <summary>
    /// 开始时间
    /// </summary>
    [Required]
    public DateTime BeginTime { get; set; }

    /// <summary>
    /// 结束时间
    /// </summary>
    public DateTime? EndTime { get; set; }

    #endregion
  }

  /// <summary>
  /// Holds the rules for a role-to-permission link made of three GUIDs. As value types, each always
  /// satisfies Required.
  /// </summary>
  public class InnerDataAnnotations_T_RoleToPermission
  {
    #region Primitive Properties

    /// <summary>
    /// 角色权限GUID
    /// </summary>
    [Required]
    public Guid RoleToPermissionGuid { get; set; }

    /// <summary>
    /// 角色GUID
    /// </summary>
    [Required]
    public Guid RoleGuid { get; set; }

    /// <summary>
    /// 权限GUID
    /// </summary>
    [Required]
    public Guid PermissionGuid { get; set; }

    #endregion
  }
}
