using CALTAVIA.Entity;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CALTAVIA.Servicer
{
    /// <summary>
    /// 数据模型信号本地数据服务
    /// </summary>
    public interface ILocalService
    {
        #region Methods

        /// <summary>
        /// 获取系统设置
        /// </summary>
        /// <param name="key">设置键</param>
        Result<string> GetSysSetting(string key);

        /// <summary>
        /// 获取系统设置
        /// </summary>
        /// <param name="key">设置键</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<string>> GetSysSettingAsync(string key, bool useManualThread);

        /// <summary>
        /// 更新系统设置
        /// </summary>
        /// <param name="key">设置键</param>
        /// <param name="value">设置值</param>
        Result<object> UpdateSysSetting(string key, string value);

        /// <summary>
        /// 更新系统设置
        /// </summary>
        /// <param name="key">设置键</param>
        /// <param name="value">设置值</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> UpdateSysSettingAsync(string key, string value, bool useManualThread);

        /// <summary>
        /// 获取交易账户
        /// </summary>
        /// <param name="id">账户ID</param>
        Result<T_L_TradeAccount> GetTradeAccount(string id);

        /// <summary>
        /// 获取交易账户
        /// </summary>
        /// <param name="id">账户ID</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<T_L_TradeAccount>> GetTradeAccountAsync(string id, bool useManualThread);

        /// <summary>
        /// 获取交易账户列表
        /// </summary>
        /// <param name="type">账户类型，传null表示返回全部</param>
        Result<List<T_L_TradeAccount>> GetTradeAccountList(System.EnumData_.Table.T_L_TradeAccount.Type type);

        /// <summary>
        /// 获取交易账户列表
        /// </summary>
        /// <param name="type">账户类型，传null表示返回全部</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<List<T_L_TradeAccount>>> GetTradeAccountListAsync(System.EnumData_.Table.T_L_TradeAccount.Type type, bool useManualThread);

        /// <summary>
        /// 获取交易账户列表
        /// </summary>
        Result<List<T_L_TradeAccount>> GetTradeAccountList();

        /// <summary>
        /// 获取交易账户列表
        /// </summary>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<List<T_L_TradeAccount>>> GetTradeAccountListAsync(bool useManualThread);

        /// <summary>
        /// 获取交易账户风控列表
        /// </summary>
        Result<List<T_L_TradeAccountRisk>> GetTradeAccountRiskList();

        /// <summary>
        /// 获取交易账户风控列表
        /// </summary>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<List<T_L_TradeAccountRisk>>> GetTradeAccountRiskListAsync(bool useManualThread);

        /// <summary>
        /// 获取交易账户风控
        /// </summary>
        /// <param name="account">交易账户</param>
        Result<T_L_TradeAccountRisk> GetTradeAccountRisk(int account);

        /// <summary>
        /// 获取交易账户风控
        /// </summary>
        /// <param name="account">交易账户</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<T_L_TradeAccountRisk>> GetTradeAccountRiskAsync(int account, bool useManualThread);

        /// <summary>
        /// 获取交易账户品种列表
        /// </summary>
        Result<List<T_L_TradeAccountSymbol>> GetTradeAccountSymbolList();

        /// <summary>
        /// 获取交易账户品种列表
        /// </summary>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<List<T_L_TradeAccountSymbol>>> GetTradeAccountSymbolListAsync(bool useManualThread);

        /// <summary>
        /// 获取交易账户品种列表
        /// </summary>
        /// <param name="type">账户类型，传null表示返回全部</param>
        Result<List<T_L_TradeAccountSymbol>> GetTradeAccountSymbolList(System.EnumData_.Table.T_L_TradeAccount.Type type);

        /// <summary>
        /// 获取交易账户品种列表
        /// </summary>
        /// <param name="type">账户类型，传null表示返回全部</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<List<T_L_TradeAccountSymbol>>> GetTradeAccountSymbolListAsync(System.EnumData_.Table.T_L_TradeAccount.Type type, bool useManualThread);

        /// <summary>
        /// 获取交易账户品种列表
        /// </summary>
        Result<List<T_L_TradeAccountSymbol>> GetTradeAccountSymbolList(string accountId);

        /// <summary>
        /// 获取交易账户品种列表
        /// </summary>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<List<T_L_TradeAccountSymbol>>> GetTradeAccountSymbolListAsync(string accountId, bool useManualThread);

        /// <summary>
        /// 新增交易账户
        /// </summary>
        /// <param name="entity">交易账户实体模型</param>
        Result<object> AddTradeAccount(T_L_TradeAccount entity);

        /// <summary>
        /// 新增交易账户
        /// </summary>
        /// <param name="entity">交易账户实体模型</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> AddTradeAccountAsync(T_L_TradeAccount entity, bool useManualThread);

        /// <summary>
        /// 新增交易账户带品种
        /// </summary>
        /// <param name="entity">交易账户实体模型</param>
        /// <param name="entity_risk">交易账户风险控制实体模型</param>
        /// <param name="entity_symbls">交易账户品种实体模型</param>
        Result<object> AddTradeAccountWithExSymbols(T_L_TradeAccount entity, T_L_TradeAccountRisk entity_risk, List<T_L_TradeAccountSymbol> entity_symbls);

        /// <summary>
        /// 新增交易账户带品种
        /// </summary>
        /// <param name="entity">交易账户实体模型</param>
        /// <param name="entity_risk">交易账户风险控制实体模型</param>
        /// <param name="entity_symbls">交易账户品种实体模型</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> AddTradeAccountWithExSymbolsAsync(T_L_TradeAccount entity, T_L_TradeAccountRisk entity_risk, List<T_L_TradeAccountSymbol> entity_symbls, bool useManualThread);

        /// <summary>
        /// 删除交易账户
        /// </summary>
        /// <param name="id">交易账户</param>
        /// <param name="type">账户类型，传null表示返回全部</param>
        Result<List<T_L_TradeAccountBind>> DelTradeAccount(string id, System.EnumData_.Table.T_L_TradeAccount.Type type);

        /// <summary>
        /// 删除交易账户
        /// </summary>
        /// <param name="id">交易账户</param>
        /// <param name="type">账户类型，传null表示返回全部</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<List<T_L_TradeAccountBind>>> DelTradeAccountAsync(string id, System.EnumData_.Table.T_L_TradeAccount.Type type, bool useManualThread);

        /// <summary>
        /// 更新交易账户风控信息
        /// </summary>
        /// <param name="account">交易账户</param>
        /// <param name="limitTakeProfit">获利上限百分比</param>
        /// <param name="limitStopLoss">亏损上限百分比</param>
        /// <param name="limitMarginLevel">跌穿保证金比例</param>
        /// <param name="limitUpdateTime">风控限制更新时间</param>
        Result<object> UpdateTradeAccountRisk(int account, decimal limitTakeProfit, decimal limitStopLoss, decimal limitMarginLevel, DateTime limitUpdateTime);

        /// <summary>
        /// 更新交易账户风控信息
        /// </summary>
        /// <param name="account">交易账户</param>
        /// <param name="limitTakeProfit">获利上限百分比</param>
        /// <param name="limitStopLoss">亏损上限百分比</param>
        /// <param name="limitMarginLevel">跌穿保证金比例</param>
        /// <param name="limitUpdateTime">风控限制更新时间</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> UpdateTradeAccountRiskAsync(int account, decimal limitTakeProfit, decimal limitStopLoss, decimal limitMarginLevel, DateTime limitUpdateTime, bool useManualThread);

        /// <summary>
        /// 更新交易账户风控信息
        /// </summary>
        /// <param name="account">交易账户</param>
        /// <param name="limitTakeProfit">获利上限百分比</param>
        /// <param name="limitStopLoss">亏损上限百分比</param>
        /// <param name="limitMarginLevel">跌穿保证金比例</param>
        /// <param name="limitUpdateTime">风控限制更新时间</param>
        /// <param name="riskStatus">风控状态，目前无风险、获利平仓、亏损平仓、保证金预警、跌穿保证金比例</param>
        Result<object> UpdateTradeAccountRisk(int account, decimal limitTakeProfit, decimal limitStopLoss, decimal limitMarginLevel, DateTime limitUpdateTime, System.EnumData_.Table.T_L_TradeAccountRisk.RiskStatus riskStatus);

        /// <summary>
        /// 更新交易账户风控信息
        /// </summary>
        /// <param name="account">交易账户</param>
        /// <param name="limitTakeProfit">获利上限百分比</param>
        /// <param name="limitStopLoss">亏损上限百分比</param>
        /// <param name="limitMarginLevel">跌穿保证金比例</param>
        /// <param name="limitUpdateTime">风控限制更新时间</param>
        /// <param name="riskStatus">风控状态，目前无风险、获利平仓、亏损平仓、保证金预警、跌穿保证金比例</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> UpdateTradeAccountRiskAsync(int account, decimal limitTakeProfit, decimal limitStopLoss, decimal limitMarginLevel, DateTime limitUpdateTime, System.EnumData_.Table.T_L_TradeAccountRisk.RiskStatus riskStatus, bool useManualThread);

        /// <summary>
        /// 更新交易账户风控记录
        /// </summary>
        /// <param name="account">交易账户</param>
        /// <param name="riskStatus">风控状态，目前无风险、获利平仓、亏损平仓、保证金预警、跌穿保证金比例</param>
        /// <param name="riskType">风控类型，目前被动风控、主动风控</param>
        /// <param name="riskTime">风控时间</param>
        /// <param name="snap_Value">触发时提交数</param>
        /// <param name="snap_Remark">触发时备注</param>
        /// <param name="snap_LimitTakeProfit">触发时获利上限百分比</param>
        /// <param name="snap_LimitStopLoss">触发时亏损上限百分比</param>
        /// <param name="snap_LimitMarginLevel">触发时跌穿保证金比例</param>
        Result<object> UpdateTradeAccountRisk(int account, System.EnumData_.Table.T_L_TradeAccountRisk.RiskStatus riskStatus, System.EnumData_.Table.T_L_TradeAccountRisk.RiskType riskType, DateTime riskTime, decimal snap_Value, string snap_Remark, decimal snap_LimitTakeProfit, decimal snap_LimitStopLoss, decimal snap_LimitMarginLevel);

        /// <summary>
        /// 更新交易账户风控记录
        /// </summary>
        /// <param name="account">交易账户</param>
        /// <param name="riskStatus">风控状态，目前无风险、获利平仓、亏损平仓、保证金预警、跌穿保证金比例</param>
        /// <param name="riskType">风控类型，目前被动风控、主动风控</param>
        /// <param name="riskTime">风控时间</param>
        /// <param name="snap_Value">触发时提交数</param>
        /// <param name="snap_Remark">触发时备注</param>
        /// <param name="snap_LimitTakeProfit">触发时获利上限百分比</param>
        /// <param name="snap_LimitStopLoss">触发时亏损上限百分比</param>
        /// <param name="snap_LimitMarginLevel">触发时跌穿保证金比例</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> UpdateTradeAccountRiskAsync(int account, System.EnumData_.Table.T_L_TradeAccountRisk.RiskStatus riskStatus, System.EnumData_.Table.T_L_TradeAccountRisk.RiskType riskType, DateTime riskTime, decimal snap_Value, string snap_Remark, decimal snap_LimitTakeProfit, decimal snap_LimitStopLoss, decimal snap_LimitMarginLevel, bool useManualThread);

        /// <summary>
        /// 更新交易账户密码
        /// </summary>
        /// <param name="id">交易账户</param>
        /// <param name="pwd">账户密码</param>
        Result<object> UpdateTradeAccountPwd(string id, string pwd);

        /// <summary>
        /// 更新交易账户密码
        /// </summary>
        /// <param name="id">交易账户</param>
        /// <param name="pwd">账户密码</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> UpdateTradeAccountPwdAsync(string id, string pwd, bool useManualThread);

        /// <summary>
        /// 更新交易账户品种
        /// </summary>
        /// <param name="id">交易账户</param>
        Result<object> ExTradeAccountSymbols(string id, List<T_L_TradeAccountSymbol> entity_symbls);

        /// <summary>
        /// 更新交易账户品种
        /// </summary>
        /// <param name="id">交易账户</param>
        /// <param name="entity_symbls">交易账户实体模型</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> ExTradeAccountSymbolsAsync(string id, List<T_L_TradeAccountSymbol> entity_symbls, bool useManualThread);

        /// <summary>
        /// 更新交易账户密码
        /// </summary>
        /// <param name="id">交易账户</param>
        /// <param name="pwd">账户密码</param>
        /// <param name="entity_symbls">交易账户实体模型</param>
        Result<object> ExTradeAccountPwdWithExSymbols(string id, string pwd, List<T_L_TradeAccountSymbol> entity_symbls);

        /// <summary>
        /// 更新交易账户密码
        /// </summary>
        /// <param name="id">交易账户</param>
        /// <param name="pwd">账户密码</param>
        /// <param name="entity_symbls">交易账户实体模型</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> ExTradeAccountPwdWithExSymbolsAsync(string id, string pwd, List<T_L_TradeAccountSymbol> entity_symbls, bool useManualThread);

        /// <summary>
        /// 更新交易账户内部状态
        /// </summary>
        /// <param name="accountId">交易账户</param>
        /// <param name="status">内部状态</param>
        /// <param name="remark">内部状态备注，如异常会记录原因</param>
        /// <param name="updateTime">状态更新时间</param>
        Result<object> UpdateTradeAccountStatus(string accountId, System.EnumData_.Table.T_L_TradeAccount.InnerStatus status, string remark, DateTime updateTime);

        /// <summary>
        /// 更新交易账户内部状态
        /// </summary>
        /// <param name="accountId">交易账户</param>
        /// <param name="status">内部状态</param>
        /// <param name="remark">内部状态备注，如异常会记录原因</param>
        /// <param name="updateTime">状态更新时间</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> UpdateTradeAccountStatusAsync(string accountId, System.EnumData_.Table.T_L_TradeAccount.InnerStatus status, string remark, DateTime updateTime, bool useManualThread);

        /// <summary>
        /// 更新交易账户内部状态
        /// </summary>
        /// <param name="accountId">交易账户</param>
        /// <param name="equity">净值</param>
        /// <param name="balance">余额</param>
        /// <param name="status">内部状态</param>
        /// <param name="remark">内部状态备注，如异常会记录原因</param>
        /// <param name="updateTime">状态更新时间</param>
        Result<object> UpdateTradeAccountStatus(string accountId, System.EnumData_.Table.T_L_TradeAccount.InnerStatus status, string remark, decimal equity, decimal balance, DateTime updateTime);

        /// <summary>
        /// 更新交易账户内部状态
        /// </summary>
        /// <param name="accountId">交易账户</param>
        /// <param name="equity">净值</param>
        /// <param name="balance">余额</param>
        /// <param name="status">内部状态</param>
        /// <param name="remark">内部状态备注，如异常会记录原因</param>
        /// <param name="updateTime">状态更新时间</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> UpdateTradeAccountStatusAsync(string accountId, System.EnumData_.Table.T_L_TradeAccount.InnerStatus status, string remark, decimal equity, decimal balance, DateTime updateTime, bool useManualThread);

        /// <summary>
        /// 获取交易账户绑定列表
        /// </summary>
        Result<List<T_L_TradeAccountBind>> GetTradeAccountBindList();

        /// <summary>
        /// 获取交易账户绑定列表
        /// </summary>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<List<T_L_TradeAccountBind>>> GetTradeAccountBindListAsync(bool useManualThread);

        /// <summary>
        /// 获取交易账户绑定列表
        /// </summary>
        /// <param name="accountId">交易账户</param>
        /// <param name="type">账户类型，传null表示返回全部</param>
        Result<List<T_L_TradeAccountBind>> GetTradeAccountBindList(string accountId, System.EnumData_.Table.T_L_TradeAccount.Type type);

        /// <summary>
        /// 获取交易账户绑定列表
        /// </summary>
        /// <param name="accountId">交易账户</param>
        /// <param name="type">账户类型，传null表示返回全部</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<List<T_L_TradeAccountBind>>> GetTradeAccountBindListAsync(string accountId, System.EnumData_.Table.T_L_TradeAccount.Type type, bool useManualThread);

        /// <summary>
        /// 获取交易账户绑定列表
        /// </summary>
        /// <param name="account">交易账户</param>
        /// <param name="type">账户类型，传null表示返回全部</param>
        Result<List<T_L_TradeAccountBind>> GetTradeAccountBindListByAccount(int account, System.EnumData_.Table.T_L_TradeAccount.Type type);

        /// <summary>
        /// 获取交易账户绑定列表
        /// </summary>
        /// <param name="account">交易账户</param>
        /// <param name="type">账户类型，传null表示返回全部</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<List<T_L_TradeAccountBind>>> GetTradeAccountBindListByAccountAsync(int account, System.EnumData_.Table.T_L_TradeAccount.Type type, bool useManualThread);

        /// <summary>
        /// 获取交易账户绑定品种列表
        /// </summary>
        /// <param name="accountId">交易账户</param>
        /// <param name="type">账户类型，传null表示返回全部</param>
        Result<List<T_L_TradeAccountBindSyb>> GetTradeAccountBindSymbolAllList(string accountId, System.EnumData_.Table.T_L_TradeAccount.Type type);

        /// <summary>
        /// 获取交易账户绑定品种列表
        /// </summary>
        /// <param name="accountId">交易账户</param>
        /// <param name="type">账户类型，传null表示返回全部</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<List<T_L_TradeAccountBindSyb>>> GetTradeAccountBindSymbolAllListAsync(string accountId, System.EnumData_.Table.T_L_TradeAccount.Type type, bool useManualThread);

        /// <summary>
        /// 获取交易账户绑定品种列表
        /// </summary>
        /// <param name="tradeAccountBindId">交易账户绑定</param>
        Result<List<T_L_TradeAccountBindSyb>> GetTradeAccountBindSymbolList(string tradeAccountBindId);

        /// <summary>
        /// 获取交易账户绑定品种列表
        /// </summary>
        /// <param name="tradeAccountBindId">交易账户绑定</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<List<T_L_TradeAccountBindSyb>>> GetTradeAccountBindSymbolListAsync(string tradeAccountBindId, bool useManualThread);

        /// <summary>
        /// 更新交易账户绑定信息及品种
        /// </summary>
        /// <param name="id_follow">信号源-跟随者绑定ID</param>
        /// <param name="newAccountBindSignals">新的跟随账户绑定信息</param>
        /// <param name="newAccountBindSignalsSymbols">新的跟随账户绑定品种信息</param>
        Result<object> ExTradeAccountBind(string id_follow, List<T_L_TradeAccountBind> newAccountBindSignals, List<T_L_TradeAccountBindSyb> newAccountBindSignalsSymbols);


        /// <summary>
        /// 更新交易账户绑定信息及品种
        /// </summary>
        /// <param name="id_follow">信号源-跟随者绑定ID</param>
        /// <param name="newAccountBindSignals">新的跟随账户绑定信息</param>
        /// <param name="newAccountBindSignalsSymbols">新的跟随账户绑定品种信息</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> ExTradeAccountBindAsync(string id_follow, List<T_L_TradeAccountBind> newAccountBindSignals, List<T_L_TradeAccountBindSyb> newAccountBindSignalsSymbols, bool useManualThread);

        /// <summary>
        /// 生成交易账户跟随信号指纹码
        /// </summary>
        Result<string> GenTradeAccountFp();

        /// <summary>
        /// 生成交易账户跟随信号指纹码
        /// </summary>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<string>> GenTradeAccountFpAsync(bool useManualThread);

        /// <summary>
        /// 获取交易记录统计
        /// </summary>
        /// <param name="type">交易账户类型</param>
        Result<int> GetTradeOrderCount(System.EnumData_.Table.T_L_TradeAccount.Type type);

        /// <summary>
        /// 获取交易记录统计
        /// </summary>
        /// <param name="type">交易账户类型</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<int>> GetTradeOrderCountAsync(System.EnumData_.Table.T_L_TradeAccount.Type type, bool useManualThread);


        /// <summary>
        /// 获取交易记录列表
        /// </summary>
        /// <param name="account">交易账户</param>
        /// <param name="type">交易类型，含平仓的单=交易类型，订单类型</param>
        Result<List<T_L_OrderSignal>> GetTradeOrderList_Signal(int account, System.EnumData_.Table.T_L_OrderCommon.Type type);

        /// <summary>
        /// 获取交易记录列表
        /// </summary>
        /// <param name="account">交易账户</param>
        /// <param name="type">交易类型，含平仓的单=交易类型，订单类型</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<List<T_L_OrderSignal>>> GetTradeOrderList_SignalAsync(int account, System.EnumData_.Table.T_L_OrderCommon.Type type, bool useManualThread);

        /// <summary>
        /// 获取交易记录
        /// </summary>
        /// <param name="orderId">订单ID</param>
        /// <param name="ticket">单号</param>
        Result<T_L_OrderSignal> GetTradeOrder_Signal(string orderId, int ticket);

        /// <summary>
        /// 获取交易记录
        /// </summary>
        /// <param name="orderId">订单ID</param>
        /// <param name="ticket">单号</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<T_L_OrderSignal>> GetTradeOrder_SignalAsync(string orderId, int ticket, bool useManualThread);

        /// <summary>
        /// 获取交易记录
        /// </summary>
        /// <param name="account">交易账户</param>
        /// <param name="ticket">单号</param>
        Result<T_L_OrderSignal> GetTradeOrder_Signal(int account, int ticket);

        /// <summary>
        /// 获取交易记录
        /// </summary>
        /// <param name="account">交易账户</param>
        /// <param name="ticket">单号</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<T_L_OrderSignal>> GetTradeOrder_SignalAsync(int account, int ticket, bool useManualThread);

        /// <summary>
        /// 新增交易记录
        /// </summary>
        /// <param name="entity">交易记录实体模型</param>
        Result<object> AddTradeOrder_Signal(T_L_OrderSignal entity);

        /// <summary>
        /// 新增交易记录
        /// </summary>
        /// <param name="entity">交易记录实体模型</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> AddTradeOrder_SignalAsync(T_L_OrderSignal entity, bool useManualThread);

        /// <summary>
        /// 更新交易记录
        /// </summary>
        /// <param name="orderSignalId">交易订单编号ID</param>
        /// <param name="closePrice">平仓价格</param>
        /// <param name="closeTime">平仓时间</param>
        /// <param name="closeT">平仓时间戳</param>
        /// <param name="type">交易类型，含平仓的单=交易类型，订单类型</param>
        /// <param name="commission">手续费</param>
        /// <param name="swap">库存费</param>
        /// <param name="profit">利润</param>
        /// <param name="sign">标识</param>
        /// <param name="exTime">交易更新时间</param>
        /// <param name="type_src">信号源订单类型，含平仓的单=交易类型，订单类型</param>
        Result<int?> UpdateTradeOrder_Signal(string orderSignalId, decimal closePrice, DateTime closeTime, long closeT, int type, decimal commission, decimal swap, decimal profit, int? sign, DateTime exTime, int? type_src);

        /// <summary>
        /// 更新交易记录
        /// </summary>
        /// <param name="orderSignalId">交易订单编号ID</param>
        /// <param name="closePrice">平仓价格</param>
        /// <param name="closeTime">平仓时间</param>
        /// <param name="closeT">平仓时间戳</param>
        /// <param name="type">交易类型，含平仓的单=交易类型，订单类型</param>
        /// <param name="commission">手续费</param>
        /// <param name="swap">库存费</param>
        /// <param name="profit">利润</param>
        /// <param name="sign">标识</param>
        /// <param name="exTime">交易更新时间</param>
        /// <param name="type_src">信号源订单类型，含平仓的单=交易类型，订单类型</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<int?>> UpdateTradeOrder_SignalAsync(string orderSignalId, decimal closePrice, DateTime closeTime, long closeT, int type, decimal commission, decimal swap, decimal profit, int? sign, DateTime exTime, int? type_src, bool useManualThread);

        /// <summary>
        /// 获取交易记录列表
        /// </summary>
        /// <param name="account">交易账户</param>
        /// <param name="type">含平仓的单=交易类型，订单类型</param>
        Result<List<T_L_OrderFollow>> GetTradeOrderList_Follow(int account, System.EnumData_.Table.T_L_OrderCommon.Type type);

        /// <summary>
        /// 获取交易记录列表
        /// </summary>
        /// <param name="account">交易账户</param>
        /// <param name="type">含平仓的单=交易类型，订单类型</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<List<T_L_OrderFollow>>> GetTradeOrderList_FollowAsync(int account, System.EnumData_.Table.T_L_OrderCommon.Type type, bool useManualThread);

        /// <summary>
        /// 获取交易记录列表
        /// </summary>
        /// <param name="account">交易账户</param>
        /// <param name="ticketSrc">信号源单号</param>
        Result<List<T_L_OrderFollow>> GetTradeOrderMatch_Follow(int account, int ticketSrc);

        /// <summary>
        /// 获取交易记录列表
        /// </summary>
        /// <param name="account">交易账户</param>
        /// <param name="ticketSrc">信号源单号</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<List<T_L_OrderFollow>>> GetTradeOrderMatch_FollowAsync(int account, int ticketSrc, bool useManualThread);

        /// <summary>
        /// 新增交易记录
        /// </summary>
        /// <param name="entity">交易记录实体模型</param>
        Result<object> AddTradeOrder_Follow(T_L_OrderFollow entity);

        /// <summary>
        /// 新增交易记录
        /// </summary>
        /// <param name="entity">交易记录实体模型</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> AddTradeOrder_FollowAsync(T_L_OrderFollow entity, bool useManualThread);

        /// <summary>
        /// 更新交易记录
        /// </summary>
        /// <param name="orderFollowId">跟单订单编号ID</param>
        /// <param name="ticket">跟单实际单号</param>
        /// <param name="openPrice">跟单实际开仓价</param>
        /// <param name="openTime">跟单实际开仓时间</param>
        /// <param name="openT">跟单实际开仓时间戳</param>
        /// <param name="commission">手续费</param>
        /// <param name="swap">库存费</param>
        /// <param name="profit">利润</param>
        /// <param name="sign">标识</param>
        /// <param name="exTime">交易更新时间</param>
        /// <param name="exStatus">执行状态，未执行、已执行、无效</param>
        /// <param name="type_src">信号源订单类型，含平仓的单=交易类型，订单类型；为null时不更新</param>
        /// <param name="exStatus_src">信号源执行状态，未执行、已执行、无效；为null时不更新</param>
        Result<int?> UpdateTradeOrder_Follow(string orderFollowId, int ticket, decimal openPrice, DateTime openTime, long openT, decimal commission, decimal swap, decimal profit, int? sign, DateTime exTime, int exStatus, int? type_src, int? exStatus_src);

        /// <summary>
        /// 更新交易记录
        /// </summary>
        /// <param name="orderFollowId">跟单订单编号ID</param>
        /// <param name="ticket">跟单实际单号</param>
        /// <param name="openPrice">跟单实际开仓价</param>
        /// <param name="openTime">跟单实际开仓时间</param>
        /// <param name="openT">跟单实际开仓时间戳</param>
        /// <param name="commission">手续费</param>
        /// <param name="swap">库存费</param>
        /// <param name="profit">利润</param>
        /// <param name="sign">标识</param>
        /// <param name="exTime">交易更新时间</param>
        /// <param name="exStatus">执行状态，未执行、已执行、无效</param>
        /// <param name="type_src">信号源订单类型，含平仓的单=交易类型，订单类型；为null时不更新</param>
        /// <param name="exStatus_src">信号源执行状态，未执行、已执行、无效；为null时不更新</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<int?>> UpdateTradeOrder_FollowAsync(string orderFollowId, int ticket, decimal openPrice, DateTime openTime, long openT, decimal commission, decimal swap, decimal profit, int? sign, DateTime exTime, int exStatus, int? type_src, int? exStatus_src, bool useManualThread);

        /// <summary>
        /// 更新交易记录
        /// </summary>
        /// <param name="orderFollowId">跟单订单编号ID</param>
        /// <param name="closePrice">平仓价格</param>
        /// <param name="closeTime">平仓时间</param>
        /// <param name="closeT">平仓时间戳</param>
        /// <param name="type">交易类型，含平仓的单=交易类型，订单类型</param>
        /// <param name="commission">手续费</param>
        /// <param name="swap">库存费</param>
        /// <param name="profit">利润</param>
        /// <param name="sign">标识</param>
        /// <param name="exTime">交易更新时间</param>
        /// <param name="exStatus">执行状态，未执行、已执行、无效</param>
        /// <param name="type_src">信号源订单类型，含平仓的单=交易类型，订单类型；为null时不更新</param>
        /// <param name="exStatus_src">信号源执行状态，未执行、已执行、无效；为null时不更新</param>
        Result<int?> UpdateTradeOrder_Follow(string orderFollowId, decimal closePrice, DateTime closeTime, long closeT, int type, decimal commission, decimal swap, decimal profit, int? sign, DateTime exTime, int exStatus, int? type_src, int? exStatus_src);

        /// <summary>
        /// 更新交易记录
        /// </summary>
        /// <param name="orderFollowId">跟单订单编号ID</param>
        /// <param name="closePrice">平仓价格</param>
        /// <param name="closeTime">平仓时间</param>
        /// <param name="closeT">平仓时间戳</param>
        /// <param name="type">交易类型，含平仓的单=交易类型，订单类型</param>
        /// <param name="commission">手续费</param>
        /// <param name="swap">库存费</param>
        /// <param name="profit">利润</param>
        /// <param name="sign">标识</param>
        /// <param name="exTime">交易更新时间</param>
        /// <param name="exStatus">执行状态，未执行、已执行、无效</param>
        /// <param name="type_src">信号源订单类型，含平仓的单=交易类型，订单类型；为null时不更新</param>
        /// <param name="exStatus_src">信号源执行状态，未执行、已执行、无效；为null时不更新</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<int?>> UpdateTradeOrder_FollowAsync(string orderFollowId, decimal closePrice, DateTime closeTime, long closeT, int type, decimal commission, decimal swap, decimal profit, int? sign, DateTime exTime, int exStatus, int? type_src, int? exStatus_src, bool useManualThread);

        /// <summary>
        /// 更新交易记录
        /// </summary>
        /// <param name="orderFollowId">跟单订单编号ID</param>
        /// <param name="ticket">跟单实际单号</param>
        /// <param name="openPrice">跟单实际开仓价</param>
        /// <param name="openTime">跟单实际开仓时间</param>
        /// <param name="openT">跟单实际开仓时间戳</param>
        /// <param name="closePrice">平仓价格</param>
        /// <param name="closeTime">平仓时间</param>
        /// <param name="closeT">平仓时间戳</param>
        /// <param name="type">交易类型，含平仓的单=交易类型，订单类型</param>
        /// <param name="commission">手续费</param>
        /// <param name="swap">库存费</param>
        /// <param name="profit">利润</param>
        /// <param name="sign">标识</param>
        /// <param name="exTime">交易更新时间</param>
        /// <param name="exStatus">执行状态，未执行、已执行、无效</param>
        /// <param name="type_src">信号源订单类型，含平仓的单=交易类型，订单类型；为null时不更新</param>
        /// <param name="exStatus_src">信号源执行状态，未执行、已执行、无效；为null时不更新</param>
        Result<int?> UpdateTradeOrder_Follow(string orderFollowId, int ticket, decimal openPrice, DateTime openTime, long openT, decimal closePrice, DateTime closeTime, long closeT, int type, decimal commission, decimal swap, decimal profit, int? sign, DateTime exTime, int exStatus, int? type_src, int? exStatus_src);

        /// <summary>
        /// 更新交易记录
        /// </summary>
        /// <param name="orderFollowId">跟单订单编号ID</param>
        /// <param name="ticket">跟单实际单号</param>
        /// <param name="openPrice">跟单实际开仓价</param>
        /// <param name="openTime">跟单实际开仓时间</param>
        /// <param name="openT">跟单实际开仓时间戳</param>
        /// <param name="closePrice">平仓价格</param>
        /// <param name="closeTime">平仓时间</param>
        /// <param name="closeT">平仓时间戳</param>
        /// <param name="type">交易类型，含平仓的单=交易类型，订单类型</param>
        /// <param name="commission">手续费</param>
        /// <param name="swap">库存费</param>
        /// <param name="profit">利润</param>
        /// <param name="sign">标识</param>
        /// <param name="exTime">交易更新时间</param>
        /// <param name="exStatus">执行状态，未执行、已执行、无效</param>
        /// <param name="type_src">信号源订单类型，含平仓的单=交易类型，订单类型；为null时不更新</param>
        /// <param name="exStatus_src">信号源执行状态，未执行、已执行、无效；为null时不更新</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<int?>> UpdateTradeOrder_FollowAsync(string orderFollowId, int ticket, decimal openPrice, DateTime openTime, long openT, decimal closePrice, DateTime closeTime, long closeT, int type, decimal commission, decimal swap, decimal profit, int? sign, DateTime exTime, int exStatus, int? type_src, int? exStatus_src, bool useManualThread);

        /// <summary>
        /// 删除交易记录
        /// </summary>
        /// <param name="delTime">已删除时间</param>
        Result<object> ClearTradeOrder(DateTime delTime);

        /// <summary>
        /// 删除交易记录
        /// </summary>
        /// <param name="delTime">已删除时间</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> ClearTradeOrderAsync(DateTime delTime, bool useManualThread);






        /// <summary>
        /// 获取平台列表
        /// </summary>
        Result<List<T_L_Platform>> GetPlatformList();

        /// <summary>
        /// 获取平台列表
        /// </summary>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<List<T_L_Platform>>> GetPlatformListAsync(bool useManualThread);

        /// <summary>
        /// 获取平台
        /// </summary>
        /// <param name="id">ID</param>
        Result<T_L_Platform> GetPlatform(string id);

        /// <summary>
        /// 获取平台
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<T_L_Platform>> GetPlatformAsync(string id, bool useManualThread);


        /// <summary>
        /// 新增平台
        /// </summary>
        /// <param name="entity">模型</param>
        Result<object> AddPlatform(T_L_Platform entity);

        /// <summary>
        /// 新增平台
        /// </summary>
        /// <param name="entity">模型</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> AddPlatformAsync(T_L_Platform entity, bool useManualThread);

        /// <summary>
        /// 更新平台
        /// </summary>
        /// <param name="entity">模型</param>
        Result<object> UpdatePlatform(T_L_Platform entity);

        /// <summary>
        /// 更新平台
        /// </summary>
        /// <param name="entity">模型</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> UpdatePlatformAsync(T_L_Platform entity, bool useManualThread);

        /// <summary>
        /// 删除平台
        /// </summary>
        /// <param name="id">ID</param>
        Result<object> DelPlatform(string id);

        /// <summary>
        /// 删除平台
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> DelPlatformAsync(string id, bool useManualThread);



        /// <summary>
        /// 获取平台服务器列表
        /// </summary>
        Result<List<T_L_PlatServer>> GetPlatServerList();

        /// <summary>
        /// 获取平台服务器列表
        /// </summary>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<List<T_L_PlatServer>>> GetPlatServerListAsync(bool useManualThread);

        /// <summary>
        /// 获取平台服务器列表
        /// </summary>
        /// <param name="platformId">平台ID</param>
        Result<List<T_L_PlatServer>> GetPlatServerList(string platformId);

        /// <summary>
        /// 获取平台服务器列表
        /// </summary>
        /// <param name="platformId">平台ID</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<List<T_L_PlatServer>>> GetPlatServerListAsync(string platformId, bool useManualThread);

        /// <summary>
        /// 获取平台服务器
        /// </summary>
        /// <param name="id">ID</param>
        Result<T_L_PlatServer> GetPlatServer(string id);

        /// <summary>
        /// 获取平台服务器
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<T_L_PlatServer>> GetPlatServerAsync(string id, bool useManualThread);


        /// <summary>
        /// 删除平台服务器
        /// </summary>
        /// <param name="id">ID</param>
        Result<object> DelPlatServer(string id);

        /// <summary>
        /// 删除平台服务器
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> DelPlatServerAsync(string id, bool useManualThread);

        /// <summary>
        /// 导入平台服务器
        /// </summary>
        /// <param name="platformId">平台ID</param>
        /// <param name="serverList">服务器列表</param>
        /// <param name="serverDetailList">服务器详情列表</param>
        Result<object> ImportPlatServerPartial(string platformId, List<T_L_PlatServer> serverList, List<T_L_PlatSerDetail> serverDetailList);

        /// <summary>
        /// 导入平台服务器
        /// </summary>
        /// <param name="platformId">平台ID</param>
        /// <param name="serverList">服务器列表</param>
        /// <param name="serverDetailList">服务器详情列表</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<object>> ImportPlatServerPartialAsync(string platformId, List<T_L_PlatServer> serverList, List<T_L_PlatSerDetail> serverDetailList, bool useManualThread);



        /// <summary>
        /// 获取平台服务器详情列表
        /// </summary>
        /// <param name="serverId">ID</param>
        Result<List<T_L_PlatSerDetail>> GetPlatSerDetailList(string serverId);

        /// <summary>
        /// 获取平台服务器详情列表
        /// </summary>
        /// <param name="serverId">ID</param>
        /// <param name="useManualThread">是否使用新线程</param>
        Task<Result<List<T_L_PlatSerDetail>>> GetPlatSerDetailListAsync(string serverId, bool useManualThread);

        /// <summary>
        /// 释放资源
        /// </summary>
        Result<Object> Close();

        #endregion

        #region 窗体调用

        /// <summary>
        /// 按序列号关联平台：序列号即平台ID，已有则返回该平台，没有则新建（名称同序列号）后返回
        /// </summary>
        /// <param name="serialNo">交易序列号</param>
        Task<Result<T_L_Platform>> GetOrAddPlatformBySerialAsync(string serialNo);

        /// <summary>
        /// 保存交易者记录
        /// </summary>
        /// <param name="entity">交易者实体模型</param>
        Task<Result<object>> AddTraderAsync(T_U_Trader entity);

        /// <summary>
        /// 新增 MT4 服务器：以服务器名建平台、平台服务器及其地址（服务器详情）
        /// </summary>
        /// <param name="server">MT4 服务器（名称、地址、端口）</param>
        Task<Result<object>> AddMt4ServerAsync(MT4ServerApi.L_Server server);

        /// <summary>
        /// 关联平台与其已有服务器：各服务器的详情记为该平台
        /// </summary>
        /// <param name="platformId">平台ID</param>
        /// <param name="details">平台-服务器关联（PlatformId、PlatServerId）</param>
        Task<Result<object>> LinkPlatformServersAsync(string platformId, List<T_L_PlatSerDetail> details);

        /// <summary>
        /// 新增平台服务器（服务器文件导入），每个服务器带一条地址详情
        /// </summary>
        /// <param name="servers">服务器列表</param>
        Task<Result<object>> AddPlatServersAsync(List<T_L_PlatServer> servers);

        /// <summary>
        /// 获取满足条件的记录列表
        /// </summary>
        /// <param name="condition">条件</param>
        Task<Result<List<T>>> GetListByConditionAsync<T>(Func<T, bool> condition);

        #endregion
    }
}
