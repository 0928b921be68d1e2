/*
 * Each kind of record gets a pair of static methods: a discard and an async lookup. A lookup
 * answers from the process cache (CommonHelper.cacheMemory, keyed by the ServiceCacheKey prefix
 * and the id) or, under its locker store's lock for that key, reads the local service and caches a
 * successful answer; a failed read is returned as it is and not cached. A discard drops the cached
 * entry so that the next lookup reads again. All members are static, so one service client and
 * five locker stores are created at type initialization and shared by every caller for the life
 * of the process. Each locker store is built with the same two arguments.
 */
using CALTAVIA.Entity;
using CALTAVIA.Servicer;
using System.Text.Json;
using static System.EnumData_.Free;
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
            return Abandon(ServiceCacheKey.PRE_SYSTEM + settingKey);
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
            // The stored text becomes R: as it is for string, converted for simple values, read
            // as JSON otherwise.
            return await Search(DispatchToAssign_SysSettingLock, ServiceCacheKey.PRE_SYSTEM + settingKey, async () =>
            {
                var setting = await _client.GetSysSettingAsync(settingKey, useManualThread);
                if (!setting.isSuccess)
                    return new Result<R>(setting.msg, setting.code);
                object value = typeof(R) == typeof(string) ? setting.data
                    : typeof(IConvertible).IsAssignableFrom(typeof(R)) ? Convert.ChangeType(setting.data, typeof(R), System.Globalization.CultureInfo.InvariantCulture)
                    : JsonSerializer.Deserialize<R>(setting.data);
                return new Result<R>(true, ResultCode.C_SUCCESS, (R)value);
            });
        }

        #endregion

        #region 服务器
        /// <summary>
        /// 废弃配置
        /// </summary>
        /// <param name="serverId"></param>
        public static Result<object> Abandon_Server(string serverId)
        {
            return Abandon(ServiceCacheKey.PRE_SEVER + serverId);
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
            return await Search(DispatchToAssign_ServerLock, ServiceCacheKey.PRE_SEVER + serverId,
                () => _client.GetPlatSerDetailListAsync(serverId, useManualThread));
        }
        #endregion

        #region AccountSymbolMaps
        /// <summary>
        /// 废弃配置
        /// </summary>
        /// <param name="accountBindId"></param>
        public static Result<object> Abandon_AccountSymbolMaps(string accountBindId)
        {
            return Abandon(ServiceCacheKey.PRE_ACC_SYMBOLMAPS + accountBindId);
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
            return await Search(DispatchToAssign_AccountSymbolMapsLock, ServiceCacheKey.PRE_ACC_SYMBOLMAPS + accountBindId,
                () => _client.GetTradeAccountBindSymbolListAsync(accountBindId, useManualThread));
        }
        #endregion

        #region AccountSignalAccountBindAccount
        /// <summary>
        /// 废弃配置
        /// </summary>
        /// <param name="signalAccountId"></param>
        public static Result<object> Abandon_AccountBinds(string signalAccountId)
        {
            return Abandon(ServiceCacheKey.PRE_ACC_BINDS + signalAccountId);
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
            return await Search(DispatchToAssign_AccountBindLock, ServiceCacheKey.PRE_ACC_BINDS + signalAccountId,
                () => _client.GetTradeAccountBindListAsync(signalAccountId, EnumData_.Table.T_L_TradeAccount.Type.Signal, useManualThread));
        }
        #endregion

        #region AccountRisk
        /// <summary>
        /// 废弃配置
        /// </summary>
        /// <param name="accountUser"></param>
        public static Result<object> Abandon_AccountRisk(int accountUser)
        {
            return Abandon(ServiceCacheKey.PRE_ACC_RISK + accountUser);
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
            return await Search(DispatchToAssign_AccountRiskLock, ServiceCacheKey.PRE_ACC_RISK + accountUser,
                () => _client.GetTradeAccountRiskAsync(accountUser, useManualThread));
        }
        #endregion

        #region 缓存
        /// <summary>
        /// 缓存中有则返回；否则在该键的锁内再查一次缓存，仍没有则读取并缓存成功的结果
        /// </summary>
        static async Task<Result<T>> Search<T>(InnerLockerStorage locker, string cacheKey, Func<Task<Result<T>>> read)
        {
            if (CommonHelper.cacheMemory.TryGet<T>(cacheKey, out var cached))
                return new Result<T>(true, ResultCode.C_SUCCESS, cached);

            return await locker.LockAsync(cacheKey, async () =>
            {
                if (CommonHelper.cacheMemory.TryGet<T>(cacheKey, out var cachedInLock))
                    return new Result<T>(true, ResultCode.C_SUCCESS, cachedInLock);

                var result = await read();
                if (result.isSuccess)
                    CommonHelper.cacheMemory.Set(cacheKey, result.data!);
                return result;
            });
        }

        /// <summary>
        /// 丢弃缓存项：data 为是否确有该项
        /// </summary>
        static Result<object> Abandon(string cacheKey)
        {
            return new Result<object>(true, ResultCode.C_SUCCESS, CommonHelper.cacheMemory.Remove(cacheKey));
        }
        #endregion
    }
}
