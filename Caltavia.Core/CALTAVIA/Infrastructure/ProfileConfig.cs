/*
 * AutoMapper profile nested in a generic class, so each TSource/TDestination pair gets its own
 * profile type, which registers that pair's map by AutoMapper's default rules (same-named members).
 */
using AutoMapper;
using AutoMapper.Configuration;

namespace CALTAVIA.Infrastructure
{
    /// <summary>
    /// Automapper 特定对象关系映射配置（替代 泛映射 方案， 特定对象 映射默认规则，泛映射定制化繁琐）
    /// </summary>
    public class ProfileConfig<TSource, TDestination>
    {
        public class ProfileNormal : Profile
        {
            public ProfileNormal()
            {
                CreateMap<TSource, TDestination>();
            }
        }
    }
}
