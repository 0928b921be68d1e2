/*
 * Answers connectivity checks with a success result and touches no data.
 */
using CALTAVIA.Entity;

namespace CALTAVIA.Servicer
{
    public class TestService : BaseService<object>, ITestService 
    {
        /// <summary>
        /// 测试连通性
        /// </summary>
        /// <returns></returns>
        public virtual Result<object> ConnectTest()
        {
            return Result<object>.CreateSuccessResult();
        }
    }
}
