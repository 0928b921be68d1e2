/*
 * Pairs a copied order's source-side figures with the follower-side order in one flat record, each
 * property a direct pass-through to its private field with no checks or conversions. Nothing in
 * the class links the two sides or computes one value from another, so the code that fills the
 * record must set every field itself. Fields never set stay at zero, null or DateTime.MinValue.
 * Each time appears both as a DateTime and as a separate long, and the two forms can disagree
 * unless every writer updates both.
 */
namespace CALTAVIA.Entity {
    using System;
    
    
    /// <summary>
    /// Serializers that use this attribute write the private fields, so these field names must stay
    /// fixed for stored or transmitted records to round-trip.
    /// </summary>
    [System.SerializableAttribute()]
    public class T_L_OrderFollow {
        
        /// <summary>
        /// This identifier and the other string identifiers default to null, and the class accepts
        /// null or empty values without complaint.
        /// </summary>
        private string _OrderFollowId;
        
        private string _OrderSignalIdSrc;
        
        private string _TradeAccountIdSrc;
        
        /// <summary>
        /// AccountSrc and Account are both int, as are TicketSrc and Ticket, so assigning one
        /// side's value to the other compiles without warning and the Src suffix is the only guard.
        /// </summary>
        private int _AccountSrc;
        
        private decimal _EquitySrc;
        
        private int _TicketSrc;
        
        /// <summary>
        /// Lot sizes, prices, equity and money amounts use decimal, so a value such as 0.01 lots is
        /// held exactly rather than approximated as a binary double would be.
        /// </summary>
        private decimal _LotsSrc;
        
        /// <summary>
        /// The strategy fields are plain numbers with no enum, so the class neither restricts nor
        /// names their allowed values.
        /// </summary>
        private int _StrategyTypeSrc;
        
        private decimal _StrategyValueSrc;
        
        private int _StrategyDirectionSrc;
        
        private string _TradeAccountId;
        
        private int _Account;
        
        private decimal _Equity;
        
        private int _Ticket;
        
        private int _No;
        
        private decimal _Lots;
        
        private string _Symbol;
        
        private int _Dire;
        
        private decimal _OpenPrice;
        
        private decimal _ClosePrice;
        
        /// <summary>
        /// OpenTime and OpenT are independent fields, and setting one leaves the other untouched,
        /// so code that compares or sorts by either must make sure both were written.
        /// </summary>
        private System.DateTime _OpenTime;
        
        /// <summary>
        /// If never assigned, this stays DateTime.MinValue, and CloseT and ClosePrice stay 0, so
        /// these defaults are the only unset markers the record has.
        /// </summary>
        private System.DateTime _CloseTime;
        
        private long _OpenT;
        
        private long _CloseT;
        
        /// <summary>
        /// TakeProfit and StopLoss default to 0 when not set, which cannot be told apart from an
        /// explicit 0.
        /// </summary>
        private decimal _TakeProfit;
        
        private decimal _StopLoss;
        
        /// <summary>
        /// Type, like Dire, No and Sign, is a raw int without an enum, so any integer is accepted.
        /// </summary>
        private int _Type;
        
        /// <summary>
        /// Commission, Swap and Profit are stored separately and no property sums them, so any net
        /// figure must be computed by the caller.
        /// </summary>
        private decimal _Commission;
        
        private decimal _Swap;
        
        private decimal _Profit;
        
        private int _Sign;
        
        /// <summary>
        /// ExTime and ExT, like the open and close pairs, are separate fields with no
        /// synchronisation between them.
        /// </summary>
        private System.DateTime _ExTime;
        
        private long _ExT;
        
        /// <summary>
        /// ExStatus is a plain int that any caller can overwrite, and the class records no
        /// transitions and keeps no earlier values.
        /// </summary>
        private int _ExStatus;
        
        /// <summary>
        /// Remark takes any string, including null, with no length check here.
        /// </summary>
        private string _Remark;
        
        public string OrderFollowId {
            get {
                return this._OrderFollowId;
            }
            set {
                this._OrderFollowId = value;
            }
        }
        
        public string OrderSignalIdSrc {
            get {
                return this._OrderSignalIdSrc;
            }
            set {
                this._OrderSignalIdSrc = value;
            }
        }
        
        public string TradeAccountIdSrc {
            get {
                return this._TradeAccountIdSrc;
            }
            set {
                this._TradeAccountIdSrc = value;
            }
        }
        
        public int AccountSrc {
            get {
                return this._AccountSrc;
            }
            set {
                this._AccountSrc = value;
            }
        }
        
        public decimal EquitySrc {
            get {
                return this._EquitySrc;
            }
            set {
                this._EquitySrc = value;
            }
        }
        
        public int TicketSrc {
            get {
                return this._TicketSrc;
            }
            set {
                this._TicketSrc = value;
            }
        }
        
        public decimal LotsSrc {
            get {
                return this._LotsSrc;
            }
            set {
                this._LotsSrc = value;
            }
        }
        
        public int StrategyTypeSrc {
            get {
                return this._StrategyTypeSrc;
            }
            set {
                this._StrategyTypeSrc = value;
            }
        }
        
        public decimal StrategyValueSrc {
            get {
                return this._StrategyValueSrc;
            }
            set {
                this._StrategyValueSrc = value;
            }
        }
        
        public int StrategyDirectionSrc {
            get {
                return this._StrategyDirectionSrc;
            }
            set {
                this._StrategyDirectionSrc = value;
            }
        }
        
        public string TradeAccountId {
            get {
                return this._TradeAccountId;
            }
            set {
                this._TradeAccountId = value;
            }
        }
        
        public int Account {
            get {
                return this._Account;
            }
            set {
                this._Account = value;
            }
        }
        
        public decimal Equity {
            get {
                return this._Equity;
            }
            set {
                this._Equity = value;
            }
        }
        
        public int Ticket {
            get {
                return this._Ticket;
            }
            set {
                this._Ticket = value;
            }
        }
        
        public int No {
            get {
                return this._No;
            }
            set {
                this._No = value;
            }
        }
        
        public decimal Lots {
            get {
                return this._Lots;
            }
            set {
                this._Lots = value;
            }
        }
        
        public string Symbol {
            get {
                return this._Symbol;
            }
            set {
                this._Symbol = value;
            }
        }
        
        public int Dire {
            get {
                return this._Dire;
            }
            set {
                this._Dire = value;
            }
        }
        
        public decimal OpenPrice {
            get {
                return this._OpenPrice;
            }
            set {
                this._OpenPrice = value;
            }
        }
        
        public decimal ClosePrice {
            get {
                return this._ClosePrice;
            }
            set {
                this._ClosePrice = value;
            }
        }
        
        public System.DateTime OpenTime {
            get {
                return this._OpenTime;
            }
            set {
                this._OpenTime = value;
            }
        }
        
        public System.DateTime CloseTime {
            get {
                return this._CloseTime;
            }
            set {
                this._CloseTime = value;
            }
        }
        
        public long OpenT {
            get {
                return this._OpenT;
            }
            set {
                this._OpenT = value;
            }
        }
        
        public long CloseT {
            get {
                return this._CloseT;
            }
            set {
                this._CloseT = value;
            }
        }
        
        public decimal TakeProfit {
            get {
                return this._TakeProfit;
            }
            set {
                this._TakeProfit = value;
            }
        }
        
        public decimal StopLoss {
            get {
                return this._StopLoss;
            }
            set {
                this._StopLoss = value;
            }
        }
        
        public int Type {
            get {
                return this._Type;
            }
            set {
                this._Type = value;
            }
        }
        
        public decimal Commission {
            get {
                return this._Commission;
            }
            set {
                this._Commission = value;
            }
        }
        
        public decimal Swap {
            get {
                return this._Swap;
            }
            set {
                this._Swap = value;
            }
        }
        
        public decimal Profit {
            get {
                return this._Profit;
            }
            set {
                this._Profit = value;
            }
        }
        
        public int Sign {
            get {
                return this._Sign;
            }
            set {
                this._Sign = value;
            }
        }
        
        public System.DateTime ExTime {
            get {
                return this._ExTime;
            }
            set {
                this._ExTime = value;
            }
        }
        
        public long ExT {
            get {
                return this._ExT;
            }
            set {
                this._ExT = value;
            }
        }
        
        public int ExStatus {
            get {
                return this._ExStatus;
            }
            set {
                this._ExStatus = value;
            }
        }
        
        public string Remark {
            get {
                return this._Remark;
            }
            set {
                this._Remark = value;
            }
        }
        /// <summary>
        /// 信号源订单类型
        /// </summary>
        public int TypeSrc { get; set; }
        /// <summary>
        /// 信号源执行状态
        /// </summary>
        public int ExStatusSrc { get; set; }
    }
}
