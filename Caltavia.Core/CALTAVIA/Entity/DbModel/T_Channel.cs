/*
 * Describes one sales channel row mapped to the T_Channel table: a GUID identity, a key/value
 * pair, a numeric type, free text, an image reference, a sort position and a province/city/area
 * region. A companion annotation class, attached through MetadataType, marks every column required
 * and caps string lengths: 50 characters for the key and each region part, 200 for the value and
 * remark, and 300 for the image. The three IsValid_ overrides chain together, from the expression
 * form to the parameterless form to an overload that takes the entity.
 */
namespace CALTAVIA.Entity.DbModel;
using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;



/// <summary>
/// 渠道信息
/// </summary>
[ MetadataType(typeof(InnerDataAnnotations_T_Channel)),Serializable]
[System.ComponentModel.DataAnnotations.Schema.Table("T_Channel")]
public class T_Channel : BaseEntity<T_Channel>
{
	/// <summary>
	/// 构造函数
	/// </summary>
	public T_Channel() : base()
	{
		// Every string starts empty and every number starts at zero, so a freshly built channel
		// has no null properties and a Guid.Empty identity.
		ChannelGuid = Guid.Empty;
		ChannelKey = string.Empty;
		ChannelValue = string.Empty;
		Type = 0;
		Remark = string.Empty;
		Content = string.Empty;
		Image = string.Empty;
		Sort = 0;
		Province = string.Empty;
		City = string.Empty;
		Area = string.Empty;
	}

	/// <summary>
	/// 构造函数
	/// </summary>
	public T_Channel(
		Guid _channelGuid,
		string _channelKey,
		string _channelValue,
		int _type,
		string _remark,
		string _content,
		string _image,
		int _sort,
		string _province,
		string _city,
		string _area
		) : base()
	{
			// Values are stored exactly as passed, with no trimming or null checks, so a null
			// string argument stays null on the property.
			ChannelGuid = _channelGuid;
			ChannelKey = _channelKey;
			ChannelValue = _channelValue;
			Type = _type;
			Remark = _remark;
			Content = _content;
			Image = _image;
			Sort = _sort;
			Province = _province;
			City = _city;
			Area = _area;
		}

	/// <summary>
	/// 渠道ID
	/// </summary>
	public Guid ChannelGuid { get; set; }
	/// <summary>
	/// 渠道KEY
	/// </summary>
	public string ChannelKey { get; set; }
	/// <summary>
	/// 渠道VALUE
	/// </summary>
	public string ChannelValue { get; set; }
	/// <summary>
	/// 渠道类型 字典类型ID=1
	/// </summary>
	public int Type { get; set; }
	/// <summary>
	/// 备注
	/// </summary>
	public string Remark { get; set; }
	/// <summary>
	/// 内容
	/// </summary>
	public string Content { get; set; }
	/// <summary>
	/// 图片
	/// </summary>
	public string Image { get; set; }
	/// <summary>
	/// 排序
	/// </summary>
	public int Sort { get; set; }
	/// <summary>
	/// 省
	/// </summary>
	public string Province { get; set; }
	/// <summary>
	/// 市
	/// </summary>
	public string City { get; set; }
	/// <summary>
	/// 区
	/// </summary>
	public string Area { get; set; }



    /// <summary>
    /// 验证并获取无效结果
    /// </summary>
	public override object? IsValid_(T_Channel filter,ref bool isCloned)
	{
        // This overload yields null
        // for any filter and never changes isCloned.
        return null;
	}
    /// <summary>
    /// 验证
    /// </summary>
    public override bool IsValid_()
    {
        // Passes this instance itself as the filter to the one-argument overload that takes a
        // T_Channel; the ref overload declared here cannot match that call.
        return IsValid_(this);
    }

    /// <summary>
    /// 验证
    /// </summary>
    public override bool IsValid_(Expression<Func<T_Channel, object>> filter)
    {
        // The expression is never read, so validation covers the whole instance through the
        // parameterless overload, whatever members the filter selects.
        return IsValid_();
    }


}




/// <summary>
/// 数据注解
/// </summary>
public class InnerDataAnnotations_T_Channel
{

	/// <summary>
	/// 渠道ID
	/// </summary>
	[Required]   
	public Guid ChannelGuid { get; set; }

	/// <summary>
	/// 渠道KEY
	/// </summary>
    [Required]
    [StringLength(50)]
	public string ChannelKey { get; set; }

	/// <summary>
	/// 渠道VALUE
	/// </summary>
    [Required]
    [StringLength(200)]
	public string ChannelValue { get; set; }

	/// <summary>
	/// 渠道类型 字典类型ID=1
	/// </summary>
	[Required]   
	public int Type { get; set; }

	/// <summary>
	/// 备注
	/// </summary>
	[Required]
	[StringLength(200)]
	public string Remark { get; set; }

	/// <summary>
	/// 内容
	/// </summary>
	[Required]
	public string Content { get; set; }

	/// <summary>
	/// 图片
	/// </summary>
	[Required]
	[StringLength(300)]
	public string Image { get; set; }

	/// <summary>
	/// 排序
	/// </summary>
	[Required]   
	public int Sort { get; set; }

	/// <summary>
	/// 省
	/// </summary>
	[Required]
	[StringLength(50)]
	public string Province { get; set; }

	/// <summary>
	/// 市
	/// </summary>
	[Required]
	[StringLength(50)]
	public string City { get; set; }

	/// <summary>
	/// 区
	/// </summary>
	[Required]
	[StringLength(50)]
	public string Area { get; set; }

}
