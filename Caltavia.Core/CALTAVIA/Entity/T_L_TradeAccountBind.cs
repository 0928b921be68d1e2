/*
 * Links a signal account to a follower account through both sides' string record ids and numeric
 * logins, and adds a strategy code, value and direction, lot thresholds and risk limits. Nothing
 * here ties an id to its login or checks one limit against another, so they stay consistent only
 * if whoever writes the record keeps them so.
 */
using System;

namespace CALTAVIA.Entity
{
    [Serializable]
    public class T_L_TradeAccountBind
    {
        #region 属性

        private string _tradeAccountBindId;

        private string _tradeAccountSignalId;

        private int _accountSignal;

        private string _tradeAccountFollowId;

        private int _accountFollow;

        private int _strategyType;

        private decimal _strategyValue;

        private int _strategyDirection;

        private decimal _signalLotsGt;

        private decimal _followLotsGt;

        private decimal _signalLotsLt;

        private decimal _followLotsLt;

        private decimal _riskTakeProfit;

        private decimal _riskStopLoss;

        private decimal _riskMarginLevel;

        private string _remark;

        public string TradeAccountBindId { get; set; }

        public string TradeAccountSignalId { get; set; }

        public int AccountSignal { get; set; }

        public string TradeAccountFollowId { get; set; }

        public int AccountFollow { get; set; }

        public int StrategyType { get; set; }

        public decimal StrategyValue { get; set; }

        public int StrategyDirection { get; set; }

        /// <summary>
        /// Each GT/LT lot pair is made of separate decimals that default to 0, so an unset pair
        /// reads as zero rather than as missing.
        /// </summary>
        public decimal SignalLots_GT { get; set; }

        public decimal FollowLots_GT { get; set; }

        public decimal SignalLots_LT { get; set; }

        public decimal FollowLots_LT { get; set; }

        public decimal Risk_TakeProfit { get; set; }

        public decimal Risk_StopLoss { get; set; }

        public decimal Risk_MarginLevel { get; set; }

        public string Remark { get; set; }

        #endregion

    }
}
