/*
 * Describes one row of the T_RequestSeed table: an integer SeedID and a Guid SeedCode, each kept
 * in a private field behind a plain get/set property. The two-argument constructor routes both
 * values through the setters. The IsValid_ overrides ignore their input and return fixed results.
 * Validation attributes live on InnerDataAnnotations_T_RequestSeed and are joined to this class by
 * property name.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace CALTAVIA.Entity.DbModel
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using CALTAVIA.Entity.Base;
    using CALTAVIA.Entity.Base.Abstract;

    /// <summary>
    /// Table maps instances to T_RequestSeed, and MetadataType pairs them with the companion class
    /// below. Formatters that honour Serializable copy the two private fields.
    /// </summary>
    [Serializable]
    [MetadataType(typeof(InnerDataAnnotations_T_RequestSeed))]
    [Table("T_RequestSeed")]
    public class T_RequestSeed : BaseEntity<T_RequestSeed>
    {
        #region 字段......

        private int seedID;

        private System.Guid seedCode;

        #endregion

        #region 属性......

        public int SeedID
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return seedID;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                seedID = value;
            }
        }

        public System.Guid SeedCode
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return seedCode;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                seedCode = value;
            }
        }
        #endregion
        #region 构造器......

        /// <summary>
        /// T_RequestSeed
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T_RequestSeed()
        {
        }

        /// <summary>
        /// T_RequestSeed
        /// </summary>
        /// <param name="_seedID"></param>
        /// <param name="_seedCode"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T_RequestSeed(int _seedID, System.Guid _seedCode)
        {
            // Stores both values untouched. Nothing here derives SeedCode or checks SeedID, so 0
            // or a negative ID is kept as given.
            SeedID = _seedID;
            SeedCode = _seedCode;
        }
        #endregion

        /// <summary>
        /// IsValid
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="isCloned"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object IsValid_(T_RequestSeed filter, ref bool isCloned)
        {
            // Returns null for any filter and leaves the caller's isCloned unchanged.
            return null;
        }

        /// <summary>
        /// IsValid
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsValid_()
        {
            return true;
        }

        /// <summary>
        /// IsValid
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsValid_(Expression<Func<T_RequestSeed, object>> filter)
        {
            // True for every expression, null included, because the filter is never read.
            return true;
        }
    }

    public class InnerDataAnnotations_T_RequestSeed
    {
        #region 字段......

        private int seedID;

        private System.Guid seedCode;

        #endregion
        #region 属性......

        /// <summary>
        /// Both properties are non-nullable value types, so Required is met by any int, 0 included,
        /// and by any Guid. This companion therefore adds no rule that can fail.
        /// </summary>
        [Required]
        public int SeedID
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return seedID;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                seedID = value;
            }
        }

        [Required]
        public System.Guid SeedCode
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return seedCode;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                seedCode = value;
            }
        }

        #endregion
    }
}
