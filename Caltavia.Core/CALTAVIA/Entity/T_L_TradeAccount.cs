/*
 * Holds one broker trading account as a plain record: its string identifiers, its server, a
 * numeric login, integer status and type codes, equity and balance as decimals, and two
 * timestamps. Every property is an open get/set with no checks, so the code that assigns a value
 * decides whether it is valid.
 */
using System;

namespace CALTAVIA.Entity
{
    [Serializable]
    public class T_L_TradeAccount
    {
        #region 属性

        private string _tradeAccountId;

        private string _platServerId;

        private string _serverName;

        private int _account;

        private string _accountFp;

        private string _tradePwd;

        private int _innerStatus;

        private string _remark;

        private int _type;

        private decimal _equity;

        private decimal _balance;

        private System.DateTime _tryTime;

        private System.DateTime _updateTime;

        public string TradeAccountId { get; set; }

        public string PlatServerId { get; set; }

        public string ServerName { get; set; }

        public int Account { get; set; }

        public string AccountFp { get; set; }

        public string TradePwd { get; set; }

        public int InnerStatus { get; set; }

        public string Remark { get; set; }

        public int Type { get; set; }

        public decimal Equity { get; set; }

        public decimal Balance { get; set; }

        /// <summary>
        /// An account whose TryTime was never set reads as DateTime.MinValue rather than null,
        /// because DateTime is a value type.
        /// </summary>
        public DateTime TryTime { get; set; }

        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// 帐号当前的风控状态（EnumData_.Table.T_L_TradeAccountRisk.RiskStatus），未风控检查时为 null
        /// </summary>
        public int? riskStatus { get; set; }

        /// <summary>
        /// 所属 XServer 的 ID
        /// </summary>
        public string F_XServerId { get; set; }

        /// <summary>
        /// 经纪商公司名
        /// </summary>
        public string F_Company { get; set; }
        #endregion
    }
}
