/*
 * Exposes trade-copying store operations as async wrappers for order-follow links, platform
 * servers and settings, account mappings, risk limits and triggered risk events, and account
 * status with equity and balance. Each public method awaits a matching method ending in D, passing
 * its arguments, including useManualThread, through unchanged. No method here keeps state or
 * checks input, so validation and persistence rules sit entirely in the callee. Callers get the
 * callee's Result as is and must check IsSucceed themselves.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CALTAVIA.Entity;
using CALTAVIA.Common;
using static System.EnumData_;

namespace CALTAVIA.Servicer
{
    public partial class LocalService : BaseService<object>, ILocalService
    {
        #region 订单跟随

        /// <summary>
        /// Whether OrderFollowRelationAddD succeeds or fails, its Result is returned unchanged, so
        /// nothing is added or wrapped at this layer.
        /// </summary>
        public async Task<Result<T_L_OrderSignal>> Insert_OrderSign(string orderId, int ticket, bool useManualThread = false)
        {
            return await OrderFollowRelationAddD(orderId, ticket, useManualThread);
        }
        /// <summary>
        /// Unlike Insert_OrderSign, the link is located by an int account and a ticket rather than
        /// by an order id.
        /// </summary>
        public async Task<Result<T_L_OrderSignal>> Update_OrderSign(int account, int ticket, bool useManualThread = false)
        {
            return await OrderFollowRelationUpdateD(account, ticket, useManualThread);
        }
        
        #endregion

        #region 交易平台

        /// <summary>
        /// The server list and the detail list travel in one call, so any pairing between the two
        /// lists is left to DataSourceAddD.
        /// </summary>
        public async Task<Result<object>> Insert_DataSource(string platformId, List<T_L_PlatServer> serverList, List<T_L_PlatSerDetail> serverDetailList, bool useManualThread = false)
        {
            return await DataSourceAddD(platformId, serverList, serverDetailList, useManualThread);
        }

        public async Task<Result<object>> Insert_Platform(T_L_Platform entity, bool useManualThread = false)
        {
            return await PlatformAddD(entity, useManualThread);
        }

        /// <summary>
        /// Stores a single key and value; a null or empty key is not checked here.
        /// </summary>
        public async Task<Result<object>> Insert_SetConfig(string key, string value, bool useManualThread = false)
        {
            return await SetConfigAddD(key, value, useManualThread);
        }

        /// <summary>
        /// id and pwd are passed through exactly as given; nothing is hashed or masked at this
        /// layer.
        /// </summary>
        public async Task<Result<object>> Insert_IDMap(string id, string pwd, bool useManualThread = false)
        {
            return await IDMappingAddD(id, pwd, useManualThread);
        }
        #endregion

        #region 交易账号风控
        /// <summary>
        /// limitUpdateTime comes from the caller rather than the clock, so the stored time is
        /// whatever the caller chose.
        /// </summary>
        public async Task<Result<object>> Insert_RiskStatus(int account, decimal limitTakeProfit, decimal limitStopLoss, decimal limitMarginLevel, DateTime limitUpdateTime,bool useManualThread = false)
        {
            return await RiskRecordAddD(account, limitTakeProfit, limitStopLoss, limitMarginLevel, limitUpdateTime, useManualThread);
        }

        /// <summary>
        /// Takes the same limits as Insert_RiskStatus plus a riskStatus and hands them to
        /// RiskSaleRecordAddD.
        /// </summary>
        public async Task<Result<object>> Insert_RiskSailRecord(int account,  decimal limitTakeProfit, decimal limitStopLoss, decimal limitMarginLevel, DateTime limitUpdateTime, Table.T_L_TradeAccountRisk.RiskStatus riskStatus ,bool useManualThread = false)
        {
            return await RiskSaleRecordAddD( account, limitTakeProfit, limitStopLoss, limitMarginLevel,  limitUpdateTime, riskStatus,useManualThread);
        }

        /// <summary>
        /// The snap_ values and riskTime are forwarded as given alongside riskStatus and riskType,
        /// so the trigger record carries whatever the caller captured.
        /// </summary>
        public async Task<Result<object>> Insert_RiskRecordTrigger(int account, Table.T_L_TradeAccountRisk.RiskStatus riskStatus, Table.T_L_TradeAccountRisk.RiskType riskType, DateTime riskTime, decimal snap_Value, string snap_Remark, decimal snap_LimitTakeProfit, decimal snap_LimitStopLoss, decimal snap_LimitMarginLevel,bool useManualThread = false)
        {
            return await RiskRecordTriggerAddD(  account,  riskStatus,  riskType,  riskTime,  snap_Value,  snap_Remark,  snap_LimitTakeProfit,  snap_LimitStopLoss,  snap_LimitMarginLevel,useManualThread);
        }
        #endregion

        #region 账户
        /// <summary>
        /// accountId is a string here, while the risk methods take an int account.
        /// </summary>
        public async Task<Result<object>> Trade_AccountInsertAndUpdate(string accountId, Table.T_L_TradeAccount.InnerStatus status, string remark, DateTime updateTime, bool useManualThread = false)
        {
            return await AccountInsertAndUpdateD(accountId, status, remark, updateTime, useManualThread);
        }

        /// <summary>
        /// Works like Trade_AccountInsertAndUpdate but also forwards equity and balance.
        /// </summary>
        public async Task<Result<object>> Trade_AccountResultInsertAndUpdate(string accountId, Table.T_L_TradeAccount.InnerStatus status, string remark, decimal equity, decimal balance, DateTime updateTime, bool useManualThread = false)
        {
            return await AccountResultInsertAndUpdateD(accountId, status, remark, equity, balance, updateTime, useManualThread);
        }
        #endregion
    }
}
