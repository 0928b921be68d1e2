/*
 * Models one entry of the system lookup table T_Dictionary. Each entry has a GUID identity, a key
 * of at most 30 characters, a value with no length cap, an integer type that groups entries, a
 * remark of at most 100 characters and a creation time. All of these are marked required in the
 * companion annotation class. Validation follows the same chain as the other entities.
 */
namespace CALTAVIA.Entity.DbModel;
using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;



/// <summary>
/// 系统字典表
/// </summary>
[ MetadataType(typeof(InnerDataAnnotations_T_Dictionary)),Serializable]
[System.ComponentModel.DataAnnotations.Schema.Table("T_Dictionary")]
public class T_Dictionary : BaseEntity<T_Dictionary>
{
	/// <summary>
	/// 构造函数
	/// </summary>
	public T_Dictionary() : base()
	{
		// This constructor fills CreateTime from Database.GetDate() once per new instance, unlike
		// the channel record, which has no time field.
		DictionaryGuid = Guid.Empty;
		Key = string.Empty;
		Value = string.Empty;
		Type = 0;
		Remark = string.Empty;
		CreateTime = Database.GetDate();
	}

	/// <summary>
	/// 构造函数
	/// </summary>
	public T_Dictionary(
		Guid _dictionaryGuid,
		string _key,
		string _value,
		int _type,
		string _remark,
		DateTime _createTime
		) : base()
	{
			// CreateTime comes from the argument, so this path never calls Database.GetDate().
			DictionaryGuid = _dictionaryGuid;
			Key = _key;
			Value = _value;
			Type = _type;
			Remark = _remark;
			CreateTime = _createTime;
		}

	/// <summary>
	/// 字典ID
	/// </summary>
	public Guid DictionaryGuid { get; set; }
	/// <summary>
	/// 唯一键
	/// </summary>
	public string Key { get; set; }
	/// <summary>
	/// 值
	/// </summary>
	public string Value { get; set; }
	/// <summary>
	/// 字段类型 1 渠道 2 汉口收料客户 3 汉口收料产品 4 象湖收料客户 5 象湖收料产品
	/// </summary>
	public int Type { get; set; }
	/// <summary>
	/// 备注
	/// </summary>
	public string Remark { get; set; }
	/// <summary>
	/// 创建时间
	/// </summary>
	public DateTime CreateTime { get; set; }



    /// <summary>
    /// 验证并获取无效结果
    /// </summary>
	public override object? IsValid_(T_Dictionary filter,ref bool isCloned)
	{
        // Every call returns null, and isCloned is left as the
        // caller passed it.
        return null;
	}
    /// <summary>
    /// 验证
    /// </summary>
    public override bool IsValid_()
    {
        // Hands this instance to the one-argument overload that takes a T_Dictionary; the ref
        // overload declared here cannot match that call.
        return IsValid_(this);
    }

    /// <summary>
    /// 验证
    /// </summary>
    public override bool IsValid_(Expression<Func<T_Dictionary, object>> filter)
    {
        // The selector is ignored, and the whole entry is validated through the parameterless
        // overload.
        return IsValid_();
    }


}




/// <summary>
/// 数据注解
/// </summary>
public class InnerDataAnnotations_T_Dictionary
{

	/// <summary>
	/// 字典ID
	/// </summary>
	[Required]   
	public Guid DictionaryGuid { get; set; }

	/// <summary>
	/// 唯一键
	/// </summary>
    [Required]
    [StringLength(30)]
	public string Key { get; set; }

	/// <summary>
	/// 值
	/// </summary>
    [Required]
	public string Value { get; set; }

	/// <summary>
	/// 字段类型 1 渠道 2 汉口收料客户 3 汉口收料产品 4 象湖收料客户 5 象湖收料产品
	/// </summary>
	[Required]   
	public int Type { get; set; }

	/// <summary>
	/// 备注
	/// </summary>
    [Required]
    [StringLength(100)]
	public string Remark { get; set; }

	/// <summary>
	/// 创建时间
	/// </summary>
	[Required]   
	public DateTime CreateTime { get; set; }

}
