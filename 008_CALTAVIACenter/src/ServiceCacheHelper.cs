/*
 * Each kind of record gets a pair of static methods: a discard and an async lookup. As shown,
 * every one of them returns null. All members are static, so one service client and five locker
 * stores are created at type initialization and shared by every caller for the life of the
 * process. Each locker store is built with the same two arguments. Callers should expect null from
 * every call and check for it before use.
 */
using CALTAVIA.Entity;
using CALTAVIA.Servicer;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CALTAVIA.Center
{
    /// <summary>
    /// No instance is needed; the first use of any member runs the static initializers, which build
    /// the client and all five stores together.
    /// </summary>
    public class ServiceCacheHelper
    {
        /// <summary>
        /// Built once during type initialization and shared by all callers; no code here reassigns
        /// it.
        /// </summary>
        private static ILocalService _client = new LocalService();
        #region 废弃
        /// <summary>
        /// 废弃Sys配置
        /// </summary>
        /// <param name="settingKey"></param>
        public static Result<object> Abandon_SysSetting(string settingKey)
        {
            // Yields a null Result rather than an empty one, so callers must null-check before
            // reading any member.
            return null;
        }


        /// <summary>
        /// The arguments evaluate to 1,800,000 and 600,000; the other four stores receive the same
        /// values.
        /// </summary>
        static InnerLockerStorage DispatchToAssign_SysSettingLock = new InnerLockerStorage(30 * 60 * 1000, 10 * 60 * 1000);
        /// <summary>
        /// 获取系统配置
        /// </summary>
        /// <param name="settingKey">环境常量</param>
        /// <param name="useManualThread"></param>
        /// <returns></returns>
        public static async Task<Result<R>> Search_SysSettingAsync<R>(string settingKey, bool useManualThread)
        {
            // Because the method is async, this produces a completed task whose result is null,
            // not a null task; awaiting it does not throw and gives null.
            return null;
        }

        #endregion

        #region 服务器
        /// <summary>
        /// 废弃配置
        /// </summary>
        /// <param name="serverId"></param>
        public static Result<object> Abandon_Server(string serverId)
        {
            return null;
        }
        /// <summary>
        /// A separate store from the settings one, with the same 1,800,000 and 600,000 arguments.
        /// </summary>
        static InnerLockerStorage DispatchToAssign_ServerLock = new InnerLockerStorage(30 * 60 * 1000, 10 * 60 * 1000);
        /// <summary>
        /// 获取服务器
        /// </summary>
        /// <param name="serverId"></param>
        /// <param name="useManualThread"></param>
        /// <returns></returns>
        public static async Task<Result<List<T_L_PlatSerDetail>>> Search_ServerAsync(string serverId, bool useManualThread)
        {
            // As with the settings lookup, the awaited list is null, so check it before
            // enumerating or counting.
            return null;
        }
        #endregion

        #region AccountSymbolMaps
        /// <summary>
        /// 废弃配置
        /// </summary>
        /// <param name="accountBindId"></param>
        public static Result<object> Abandon_AccountSymbolMaps(string accountBindId)
        {
            return null;
        }
        static InnerLockerStorage DispatchToAssign_AccountSymbolMapsLock = new InnerLockerStorage(30 * 60 * 1000, 10 * 60 * 1000);
        /// <summary>
        /// 获取账号品种映射
        /// </summary>
        /// <param name="accountBindId"></param>
        /// <param name="useManualThread"></param>
        /// <returns></returns>
        public static async Task<Result<List<T_L_TradeAccountBindSyb>>> Search_AccountSymbolMapsAsync(string accountBindId, bool useManualThread)
        {
            // The awaited list of symbol mappings is null; enumerating it unchecked throws.
            return null;

        }
        #endregion

        #region AccountSignalAccountBindAccount
        /// <summary>
        /// 废弃配置
        /// </summary>
        /// <param name="signalAccountId"></param>
        public static Result<object> Abandon_AccountBinds(string signalAccountId)
        {
            return null;
        }
        static InnerLockerStorage DispatchToAssign_AccountBindLock = new InnerLockerStorage(30 * 60 * 1000, 10 * 60 * 1000);
        /// <summary>
        /// 获取账号绑定关系
        /// </summary>
        /// <param name="signalAccountId"></param>
        /// <param name="useManualThread"></param>
        /// <returns></returns>
        public static async Task<Result<List<T_L_TradeAccountBind>>> Search_AccountBindsAsync(string signalAccountId, bool useManualThread)
        {
            // The awaited binding list is null here as well; callers must null-check it before
            // use.
            return null;

        }
        #endregion

        #region AccountRisk
        /// <summary>
        /// 废弃配置
        /// </summary>
        /// <param name="accountUser"></param>
        public static Result<object> Abandon_AccountRisk(int accountUser)
        {
            return null;
        }
        /// <summary>
        /// This is the only store whose matching lookup and discard take an int key; the others
        /// take string ids.
        /// </summary>
        static InnerLockerStorage DispatchToAssign_AccountRiskLock = new InnerLockerStorage(30 * 60 * 1000, 10 * 60 * 1000);
        /// <summary>
        /// 获取账号风控配置
        /// </summary>
        /// <param name="accountUser"></param>
        /// <param name="useManualThread"></param>
        /// <returns></returns>
        public static async Task<Result<T_L_TradeAccountRisk>> Search_AccountRiskAsync(int accountUser, bool useManualThread)
        {
            // Awaiting gives null rather than an object, so check before reading any property.
            return null;

        }
        #endregion
    }
}
