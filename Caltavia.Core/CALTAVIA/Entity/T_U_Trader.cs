using System;

namespace CALTAVIA.Entity
{
    /// <summary>
    /// 交易者表（平台设置中 MT5 交易所存的记录）
    /// 对应表名：T_U_Trader
    /// </summary>
    [Serializable]
    public class T_U_Trader
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string F_ID { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int F_State { get; set; }
    }
}
