using CALTAVIA.Entity;

namespace CALTAVIA.Servicer
{
    /// <summary>
    /// 测试服务
    /// </summary>
    public interface ITestService
    {
        #region Methods

        /// <summary>
        /// 连接测试
        /// </summary>
        Result<object> ConnectTest();

        #endregion
    }
}
