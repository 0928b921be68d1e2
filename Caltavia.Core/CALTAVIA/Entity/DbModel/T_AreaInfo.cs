/*
 * Maps one row of table T_AreaInfo: a GUID, a name, a code, a parent code and a level. It inherits
 * cloning from BaseEntity with itself as the type argument, so a clone comes back as a T_AreaInfo.
 * Its input rules are kept on a separate class, InnerDataAnnotations_T_AreaInfo, which is attached
 * through MetadataType. That class marks all five values as required and limits Name to 50
 * characters and both codes to 100 characters. Its own validation overrides return the same fixed
 * results as the base class and do not read those annotations.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALTAVIA.Entity.DbModel
{
    /// <summary>
    /// 功能说明：地区信息表
    /// 表    名：T_AreaInfo
    /// </summary>
    [Serializable]
    [Table("T_AreaInfo")]
    [MetadataType(typeof(InnerDataAnnotations_T_AreaInfo))]
    public class T_AreaInfo : BaseEntity<T_AreaInfo>
    {
        /// <summary>
        /// AreaInfoGuid
        /// </summary>
        public Guid AreaInfoGuid { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 父级编码
        /// </summary>
        public string ParentCode { get; set; }

        /// <summary>
        /// 级别
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public T_AreaInfo()
        { }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_areaInfoGuid">AreaInfoGuid</param>
        /// <param name="_name">名称</param>
        /// <param name="_code">编码</param>
        /// <param name="_parentCode">父级编码</param>
        /// <param name="_level">级别</param>
        public T_AreaInfo(Guid _areaInfoGuid, String _name, String _code, String _parentCode, int _level)
        {
            // The arguments are stored exactly as given, with no checks, so a value longer than
            // the metadata limits or a null code is accepted here and only a validator that reads
            // the annotations would flag it.
            this.AreaInfoGuid = _areaInfoGuid;
            this.Name = _name;
            this.Code = _code;
            this.ParentCode = _parentCode;
            this.Level = _level;
        }

        #region 验证属性值
        /// <summary>
        /// 验证数据列是否有效
        /// </summary>
        /// <param name="filter">过虑规则</param>
        /// <param name="isCloned">是否需要克隆</param>
        public override object IsValid_(T_AreaInfo filter, ref bool isCloned)
        {
            // As in the base class, this returns null and leaves isCloned unchanged.
            return null;
        }

        /// <summary>
        /// 验证实体属性是否合法
        /// </summary>
        /// <returns></returns>
        public override bool IsValid_()
        {
            // This always returns true and does not look at any property.
            return true;
        }

        /// <summary>
        /// 验证实体属性是否合法
        /// </summary>
        /// <returns></returns>
        public override bool IsValid_(Expression<Func<T_AreaInfo, object>> filter)
        {
            // The filter is ignored and the result is always true.
            return true;
        }
        #endregion
    }
    /// <summary>
    /// 内部类型-元数据类型申明-避免客户端验证空属性值时出错
    /// </summary>
    public class InnerDataAnnotations_T_AreaInfo
    {
        #region 页面使用验证属性
        /// <summary>
        /// AreaInfoGuid
        /// </summary>
        [Required()]
        public Guid AreaInfoGuid { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [Required()]
        [StringLength(50)]
        public string Name { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        [Required()]
        [StringLength(100)]
        public string Code { get; set; }

        /// <summary>
        /// 父级编码
        /// </summary>
        [Required()]
        [StringLength(100)]
        public string ParentCode { get; set; }

        /// <summary>
        /// 级别
        /// </summary>
        [Required()]
        public int Level { get; set; }
        #endregion
    }
}
