/*
 * Holds one global AutoMapper configuration and the mapper built from it, plus a MapTo extension.
 * MapTo registers each source / destination pair it meets (for collections, their element types)
 * through ProfileConfig's profile; a registration rebuilds the configuration and the mapper.
 */
using System.Linq.Expressions;

using AutoMapper;
using AutoMapper.Internal;
using CALTAVIA.Infrastructure;

namespace System
{
    /// <summary>
    /// 对象 映射全局配置
    /// </summary>
    public static class ObjectMapperConfig_
    {
        /// <summary>
        /// The lambda registers no maps (Register adds them); static initializers run in textual
        /// order, so this field must stay above mapper.
        /// </summary>
        public static MapperConfiguration mapperConfig = new MapperConfiguration(cfg =>
        {
        });
        public static IMapper mapper = mapperConfig.CreateMapper();

        private static readonly List<Type> profileTypes = new List<Type>();

        /// <summary>
        /// 注册 source -> destination 映射（ProfileConfig.ProfileNormal），重建配置与映射器
        /// </summary>
        public static void Register(Type source, Type destination)
        {
            lock (profileTypes)
            {
                if (mapperConfig.FindTypeMapFor(source, destination) != null)
                    return;
                profileTypes.Add(typeof(ProfileConfig<,>.ProfileNormal).MakeGenericType(source, destination));
                var config = new MapperConfiguration(cfg => profileTypes.ForEach(cfg.AddProfile));
                mapper = config.CreateMapper();
                mapperConfig = config;
            }
        }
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
            if (data == null)
                return default;
            Type source = data.GetType(), destination = typeof(TDestination);
            Type sourceItem = ItemType(source), destinationItem = ItemType(destination);
            if (sourceItem != null && destinationItem != null)
                ObjectMapperConfig_.Register(sourceItem, destinationItem);
            else
                ObjectMapperConfig_.Register(source, destination);
            return ObjectMapperConfig_.mapper.Map<TDestination>(data);
        }

        /// <summary>
        /// 集合的元素类型（string 不算集合）
        /// </summary>
        private static Type ItemType(Type type)
        {
            if (type == typeof(string))
                return null;
            if (type.IsArray)
                return type.GetElementType();
            Type enumerable = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>) ? type
                : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable?.GetGenericArguments()[0];
        }
    }
}
