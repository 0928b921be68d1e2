using System;

namespace CALTAVIA.Entity
{
    /// <summary>
    /// 交易账户-货币对绑定表
    /// 对应表名：T_L_TradeAccountSymbol
    /// </summary>
    [Serializable]
    public class T_L_TradeAccountSymbol
    {
        /// <summary>
        /// 主键：绑定ID
        /// </summary>
        public string TradeAccountSymbolId { get; set; }

        /// <summary>
        /// 外键：交易账户ID
        /// </summary>
        public string TradeAccountId { get; set; }

        /// <summary>
        /// 交易账户号
        /// </summary>
        public int Account { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// 货币对名称
        /// </summary>
        public string Symbol { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// 绑定创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 跟随订单类型（EnumData_.Table.T_L_TradeAccountBindSyb.FollowType）
        /// </summary>
        public int OrderType { get; set; }
    }
}
