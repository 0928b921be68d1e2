using System;

namespace CALTAVIA.Entity
{
    /// <summary>
    /// 对应表 T_L_TradeAccountRisk
    /// </summary>
    [Serializable]
    public class T_L_TradeAccountRisk
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string TradeAccountRiskId { get; set; }

        /// <summary>
        /// 外键，关联交易账户ID
        /// </summary>
        public string TradeAccountId { get; set; }

        /// <summary>
        /// 关联账户
        /// </summary>
        public int Account { get; set; }

        /// <summary>
        /// 限止波幅
        /// </summary>
        public decimal LimitTakeProfit { get; set; }

        /// <summary>
        /// 限止亏损
        /// </summary>
        public decimal LimitStopLoss { get; set; }

        /// <summary>
        /// 限止风险
        /// </summary>
        public decimal LimitMarginLevel { get; set; }

        /// <summary>
        /// 最近限制时间
        /// </summary>
        public DateTime LimitUpdateTime { get; set; }

        /// <summary>
        /// 风险状态
        /// </summary>
        public int RiskStatus { get; set; }

        /// <summary>
        /// 风险类型
        /// </summary>
        public int RiskType { get; set; }

        /// <summary>
        /// 最近风险时间
        /// </summary>
        public DateTime RiskTime { get; set; }

        /// <summary>
        /// 风控数据快照 - 风控值
        /// </summary>
        public decimal Snap_Value { get; set; }

        /// <summary>
        /// 风控数据快照 - 备注
        /// </summary>
        public string Snap_Remark { get; set; }

        /// <summary>
        /// 风控数据快照 - 限止波幅
        /// </summary>
        public decimal Snap_LimitTakeProfit { get; set; } = 0;

        /// <summary>
        /// 风控数据快照 - 限止亏损
        /// </summary>
        public decimal Snap_LimitStopLoss { get; set; } = 0;

        /// <summary>
        /// 风控数据快照 - 限止风险
        /// </summary>
        public decimal Snap_LimitMarginLevel { get; set; } = -1;
    }
}
