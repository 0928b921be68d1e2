/*
 * What every entity offers (BaseEntity<TEntity> implements it): a shallow copy typed as the entity
 * and its validation hooks.
 */
using System.Linq.Expressions;

namespace CALTAVIA.Entity.Base.Abstract
{
    public interface IBaseEntity<TEntity> where TEntity : new()
    {
        TEntity CloneShallowBack_();

        bool IsValid_();

        bool IsValid_(Expression<Func<TEntity, object>> filter);

        object IsValid_(TEntity filter, ref bool isCloned);
    }
}
