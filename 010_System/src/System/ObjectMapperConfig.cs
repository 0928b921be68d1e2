/*
 * Holds one global AutoMapper configuration and the mapper built from it, plus a MapTo extension
 * that returns default(TDestination) as written.
 */
using System.Linq.Expressions;

using AutoMapper;
using AutoMapper.Internal;

namespace System
{
    /// <summary>
    /// 对象 映射全局配置
    /// </summary>
    public static class ObjectMapperConfig_
    {
        /// <summary>
        /// The lambda registers no maps; static initializers run in textual order, so this field
        /// must stay above mapper.
        /// </summary>
        public static MapperConfiguration mapperConfig = new MapperConfiguration(cfg =>
        {
        });
        public static IMapper mapper = mapperConfig.CreateMapper();
    }

    /// <summary>
    /// 对象映射实现
    /// - 基础字段的名称和类型使用映射框架的内置解决方案
    /// - 字段映射
    /// - 列表集合映射
    /// - map to existing class and so on ( convert essentialdll only )
    /// ignore member list : @"(?<=\.)\w*(?=\s;)"
    /// </summary>
    public static class ObjectMapperExtension_
    {
        public static TDestination MapTo<TDestination>(this object data)
        {
            return default;
        }
    }
}
