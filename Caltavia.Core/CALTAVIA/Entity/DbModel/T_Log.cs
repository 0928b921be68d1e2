/*
 * Models one application log entry in the T_Log table. Each entry has a GUID identity, a title of
 * at most 300 characters, a detail text with no length cap, integer category and severity codes
 * and a creation time. All of these are required by the companion annotation class. That class
 * puts no Range on Level, so any int passes the annotations, not just the 1 to 5 scale.
 */
namespace CALTAVIA.Entity.DbModel;
using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;



/// <summary>
/// 日志
/// </summary>
[ MetadataType(typeof(InnerDataAnnotations_T_Log)),Serializable]
[System.ComponentModel.DataAnnotations.Schema.Table("T_Log")]
public class T_Log : BaseEntity<T_Log>
{
	/// <summary>
	/// 构造函数
	/// </summary>
	public T_Log() : base()
	{
		LogGuid = Guid.Empty;
		Title = string.Empty;
		Type = 0;
		// New entries default to severity 2, which the Level scale maps to info, while the
		// category Type stays 0.
		Level = 2;
		Detail = string.Empty;
		CreateTime = Database.GetDate();
	}

	/// <summary>
	/// 构造函数
	/// </summary>
	public T_Log(
		Guid _logGuid,
		string _title,
		int _type,
		int _level,
		string _detail,
		DateTime _createTime
		) : base()
	{
			// Arguments are copied as given, so a caller can set any Level value or a null title
			// or detail here.
			LogGuid = _logGuid;
			Title = _title;
			Type = _type;
			Level = _level;
			Detail = _detail;
			CreateTime = _createTime;
		}

	/// <summary>
	/// 日志ID
	/// </summary>
	public Guid LogGuid { get; set; }
	/// <summary>
	/// 标题
	/// </summary>
	public string Title { get; set; }
	/// <summary>
	/// 类别 字典类型ID=8
	/// </summary>
	public int Type { get; set; }
	/// <summary>
	/// 级别 字典类型ID=9 [1 debug] [2 info] [3 warn] [4 error] [5 fatal]
	/// </summary>
	public int Level { get; set; }
	/// <summary>
	/// 明细
	/// </summary>
	public string Detail { get; set; }
	/// <summary>
	/// 创建时间
	/// </summary>
	public DateTime CreateTime { get; set; }



    /// <summary>
    /// 验证并获取无效结果
    /// </summary>
	public override object? IsValid_(T_Log filter,ref bool isCloned)
	{
        // This overload returns null for every filter and leaves isCloned
        // unchanged.
        return null;
	}
    /// <summary>
    /// 验证
    /// </summary>
    public override bool IsValid_()
    {
        // Passes this instance to the one-argument overload that takes a T_Log.
        return IsValid_(this);
    }

    /// <summary>
    /// 验证
    /// </summary>
    public override bool IsValid_(Expression<Func<T_Log, object>> filter)
    {
        // The expression argument is not consulted, and the full entry is validated through the
        // parameterless overload.
        return IsValid_();
    }


}




/// <summary>
/// 数据注解
/// </summary>
public class InnerDataAnnotations_T_Log
{

	/// <summary>
	/// 日志ID
	/// </summary>
	[Required]   
	public Guid LogGuid { get; set; }

	/// <summary>
	/// 标题
	/// </summary>
	[Required]
	[StringLength(300)]
	public string Title { get; set; }

	/// <summary>
	/// 类别 字典类型ID=8
	/// </summary>
	[Required]   
	public int Type { get; set; }

	/// <summary>
	/// 级别 字典类型ID=9 [1 debug] [2 info] [3 warn] [4 error] [5 fatal]
	/// </summary>
	[Required]   
	public int Level { get; set; }

	/// <summary>
	/// 明细
	/// </summary>
	[Required]
	public string Detail { get; set; }

	/// <summary>
	/// 创建时间
	/// </summary>
	[Required]   
	public DateTime CreateTime { get; set; }

}
