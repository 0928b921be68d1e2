/*
 * Maps one signal symbol to one follower symbol for a single link, joined to it by
 * TradeAccountBindId, and carries a decimal follow value and two integer codes. The two account
 * logins repeat those on the link, and nothing checks that they match it.
 */
using System;

namespace CALTAVIA.Entity
{
    [Serializable]
    public class T_L_TradeAccountBindSyb
    {
        #region 属性

        private string _tradeAccountBindSybId;

        private string _tradeAccountBindId;

        private int _accountSignal;

        private int _accountFollow;

        private string _signalSymbol;

        private string _followSymbol;

        private decimal _followValue;

        private int _followType;

        private int _followMode;

        private System.DateTime _createTime;

        public string TradeAccountBindSybId { get; set; }

        public string TradeAccountBindId { get; set; }

        public int AccountSignal { get; set; }

        public int AccountFollow { get; set; }

        public string SignalSymbol { get; set; }

        public string FollowSymbol { get; set; }

        public decimal FollowValue { get; set; }

        /// <summary>
        /// FollowType and FollowMode take any int, because no enum limits their values.
        /// </summary>
        public int FollowType { get; set; }

        public int FollowMode { get; set; }

        public DateTime CreateTime { get; set; }
        public string TradeAccountSignalId { get; set; }
        public string TradeAccountFollowId { get; set; }
        public string MarkerID { get; set; }
        /// <summary>
        /// 交易账户品种ID（T_L_TradeAccountSymbol）
        /// </summary>
        public string TradeAccountSymbolId { get; set; }
        /// <summary>
        /// 品种
        /// </summary>
        public string Symbol { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public int Status { get; set; }
        #endregion
    }
}
