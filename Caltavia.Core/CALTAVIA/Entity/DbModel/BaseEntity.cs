/*
 * Gives each entity class a shallow copy typed as the entity itself and three overridable
 * validation hooks that accept everything by default. A derived class passes itself as TEntity, as
 * T_AreaInfo does, so the cast in the clone method matches the object's real type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using CALTAVIA.Entity.Base.Abstract;

namespace CALTAVIA.Entity.DbModel
{
    /// <summary>
    /// 基础实体泛型父类型
    /// </summary>
    /// <typeparam name="TEntity"></typeparam>
    [Serializable]
    public class BaseEntity<TEntity> : IBaseEntity<TEntity> where TEntity : new()
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BaseEntity()
        { }

        /// <summary>
        /// 浅克隆当前实体
        /// </summary>
        /// <returns></returns>
        public virtual TEntity CloneShallowBack_()
        {
            // MemberwiseClone copies every field into a new object of the runtime type, so
            // reference fields such as strings are shared rather than duplicated.
            return (TEntity)this.MemberwiseClone();
        }

        /// <summary>
        /// 验证实体属性是否合法
        /// </summary>
        /// <returns></returns>
        public virtual bool IsValid_()
        {
            // The default accepts every entity.
            return true;
        }

        /// <summary>
        /// 验证实体属性是否合法
        /// </summary>
        /// <returns></returns>
        public virtual bool IsValid_(Expression<Func<TEntity, object>> filter)
        {
            // The filter is ignored, so the result is always true.
            return true;
        }

        /// <summary>
        /// 验证实体是否合法：无无效结果即合法
        /// </summary>
        public virtual bool IsValid_(TEntity filter)
        {
            bool isCloned = false;
            return IsValid_(filter, ref isCloned) == null;
        }

        /// <summary>
        /// 验证数据列是否有效
        /// </summary>
        /// <param name="filter">过虑规则</param>
        /// <param name="isCloned">是否需要克隆</param>
        public virtual object IsValid_(TEntity filter, ref bool isCloned)
        {
            // The default returns null and leaves isCloned as the caller set it.
            return null;
        }

        /// <summary>
        /// 数据库时间（本地库即本机时间）
        /// </summary>
        protected static class Database
        {
            public static DateTime GetDate() => DateTime.Now;
        }
    }
}
