namespace CALTAVIA.Servicer
{
    /// <summary>
    /// 本地字典缓存服务
    /// </summary>
    public interface IDictionaryService
    {
        #region Methods

        /// <summary>
        /// 从本地缓存或api中获取公共字典
        /// </summary>
        string Get(string key, bool cache = true);

        /// <summary>
        /// 设置公共字典
        /// </summary>
        Entity.Result<object> Set(string key, string value, bool cache = true);

        #endregion
    }
}
