/*
 * Shared constants and enum codes for the copy service, grouped under EnumData_ into Free (cache
 * and queue key prefixes, order-mark characters, disconnect and login codes) and Table (status,
 * type and strategy codes named after each table). Nothing here holds state or runs logic; other
 * code only reads these values. Enum members carry Display attributes for their readable labels,
 * while the numbers are the codes themselves, so renumbering a member changes what every existing
 * value means. Placing the types in the System namespace makes them visible wherever System is
 * imported, without a further using directive.
 */
namespace System;

public class EnumData_
{
    /// <summary>
    /// SUCCESS is 0, the value of ResultCode.C_SUCCESS.
    /// </summary>
    public enum CODE
    {
        SUCCESS = 0
    }

    public class Free
    {
        public class FreeXX
        {
            public class DemoConst
            {
                public const string DEMO_XX_A = "a01";
                public const string DEMO_XX_B = "b01";
            }

            public enum DemoEnum
            {
                [CALTAVIA.Infrastructure.Display("模式A")]
                DEMO_XX_A = 1,

                [CALTAVIA.Infrastructure.Display("模式B")]
                DEMO_XX_B = 2,
            }
        }

        /// <summary>
        /// Prefixes ending in a colon are meant to have an id appended, so PRE_ACC_RISK + "1001"
        /// yields "term:accrisk:1001"; the two verification-code keys have no trailing colon.
        /// </summary>
        public class ServiceCacheKey
        {
            public const string CS_PRE_BIZ_COM = "cs_biz:com:";
            public const string CS_LOGIN_VCODE = "cs_mem_lo_vcode";
            public const string CS_REG_VCODE = "cs_mem_reg_vcode";
            public const string PRE_SYSTEM = "sys:dic:";
            public const string PRE_SEVER = "term:serv:";
            public const string PRE_ACC_SYMBOLS = "term:sybs:";
            public const string PRE_ACC_SYMBOLMAPS = "term:sybmaps:";
            public const string PRE_ACC_BINDS = "term:accbinds:";
            public const string PRE_ACC_RISK = "term:accrisk:";
        }

        public class ServiceQueueKey
        {
            public const string ACCOUNT_START_BATCH = "ACCOUNT_START_BATCH";
            public const string ACCOUNT_START_BATCH_LIST = "ACCOUNT_START_BATCH_LIST";
        }

        /// <summary>
        /// PRE and SEPARATE are the same ampersand, once as a string and once as a char, so text
        /// built with PRE can be split on SEPARATE; SUFFIX holds single-character endings.
        /// </summary>
        public class QcOrderMark
        {
            public const string PRE = "&";
            public const char SEPARATE = '&';

            public class SUFFIX
            {
                public const char DEFAULT = 'a';

                public const char EXTRA = 'e';
            }
        }

        public class SecreitMan
        {
            public class MTAccontPwd
            {
                public const string CODE = "REPLACE_WITH_32_CHAR_SECRET_KEY_";
                public const string IV = "REPLACE_WITH_IV_";
            }
        }

        /// <summary>
        /// EMPTY is 0, so a default-initialised DisconnectAction means no action is set.
        /// </summary>
        public enum DisconnectAction
        {
            EMPTY = 0,
            MANUAL_CHECK = 1,
            MANUAL_PAUSE = 2
        }

        public enum LoginExeType
        {
            USER_MANUAL = 0,
            SERVER_TICK = 1,
            OFFLINE_TRYSTART = 2,
            Start = 3,
            PauseAccount = 4
        }
    }

    public class Table
    {
        //账户-用户表


        public class T_User
        {
            public enum Status
            {
                NORMAL = 0,
                FORBIDDEN = 1
            }
        }

        //账户-会员表


        public class T_Member
        {
            public enum Status
            {
                NORMAL = 0,
                FORBIDDEN = 1
            }
        }

        //外-交易账户表


        public class T_L_TradeAccount
        {
            /// <summary>
            /// Codes run from 0 to 8 in the order of the labels: initial, starting, running,
            /// stopping, paused, stopped, login pending, opened (notice), opened (active); a start's
            /// steps follow from 9 on (connecting, logged in, connected), then its failures. The
            /// stored status only moves forward, except for the two Opened_ steps. Waitting (16) and
            /// Reserved (17) are labels of an account's row (CommonView), not stored steps.
            /// </summary>
            public enum InnerStatus
            {
                [CALTAVIA.Infrastructure.Display("初始状态")] INITIAL = 0,
                [CALTAVIA.Infrastructure.Display("启动中")] STARTING = 1,
                [CALTAVIA.Infrastructure.Display("已启动")] RUNNING = 2,
                [CALTAVIA.Infrastructure.Display("暂停中")] STOPPING = 3,
                [CALTAVIA.Infrastructure.Display("已暂停")] PAUSED = 4,
                [CALTAVIA.Infrastructure.Display("已停止")] STOPPED = 5,
                [CALTAVIA.Infrastructure.Display("登录中")] Opened_Login_Pendding = 6,
                [CALTAVIA.Infrastructure.Display("已开启-通知")] Opened_Notice = 7,
                [CALTAVIA.Infrastructure.Display("已开启-活络中")] Opened_Sub_Start = 8,
                [CALTAVIA.Infrastructure.Display("连接中")] Connecting = 9,
                [CALTAVIA.Infrastructure.Display("已登录")] Logedin = 10,
                [CALTAVIA.Infrastructure.Display("已连接-无跟随")] ConnectedButNoTrade = 11,
                [CALTAVIA.Infrastructure.Display("已连接")] ConnectedWithTraging = 12,
                [CALTAVIA.Infrastructure.Display("密码错误")] PwdInvalid = 13,
                [CALTAVIA.Infrastructure.Display("服务器错误")] ServerInvalid = 14,
                [CALTAVIA.Infrastructure.Display("错误停止")] ErrorAndStop = 15,
                [CALTAVIA.Infrastructure.Display("排队中")] Waitting = 16,
                [CALTAVIA.Infrastructure.Display("保留")] Reserved = 17
            }

            public enum Type
            {
                Follow = 0,
                Signal = 1
            }
        }

        //外-交易账户风控表


        public class T_L_TradeAccountRisk
        {
            /// <summary>
            /// KeepFollow (0) keeps the account copying and StopFollow (1) marks it as stopped by
            /// risk control, while RiskType records which trigger fired: stop loss, take profit or
            /// margin level. From 2 on, the reasons an account's row tells instead of its message
            /// (CommonView.Tip_AccountLv).
            /// </summary>
            public enum RiskStatus
            {        
                [CALTAVIA.Infrastructure.Display("正常-保持跟单")] KeepFollow = 0,
                [CALTAVIA.Infrastructure.Display("已风控-停止跟单")] StopFollow = 1,
                [CALTAVIA.Infrastructure.Display("注册码已过期")] LicenseInvalid = 2,
                [CALTAVIA.Infrastructure.Display("IP不允许")] IPInvalid = 3,
                [CALTAVIA.Infrastructure.Display("月收益已达最大额")] MonthProfitOver = 4,
                [CALTAVIA.Infrastructure.Display("总收益已达最大额")] TotalProfitOver = 5,
                [CALTAVIA.Infrastructure.Display("5日累计盈利可能停止")] FiveProfitCheckBreakoff = 6
            }

            public enum RiskType
            {
                [CALTAVIA.Infrastructure.Display("触发止损")] OnStopLoss = 0,
                [CALTAVIA.Infrastructure.Display("触发止盈")] OnTakeProfit = 1,
                [CALTAVIA.Infrastructure.Display("触发预付款比例")] OnMarginLevel = 2
            }
        }

        //外-交易账户货币对状态表


        public class T_L_TradeAccountSymbol
        {
            /// <summary>
            /// Values are 100 and 500 rather than 0 and 1, so default(Status) is 0 and matches no
            /// named member.
            /// </summary>
            public enum Status
            {
                [CALTAVIA.Infrastructure.Display("FullAccess")] FullAccess = 100,
                [CALTAVIA.Infrastructure.Display("Exceptive")] Exceptive = 500
            }
        }

        //外-交易账户绑定表


        public class T_L_TradeAccountBind
        {
            public enum StrategyDirection
            {
                [CALTAVIA.Infrastructure.Display("正向")] NORMAL = 0,
                [CALTAVIA.Infrastructure.Display("反向")] REVERSE = 1
            }

            public enum StrategyType
            {
                [CALTAVIA.Infrastructure.Display("手数比例")] RATIO_LOT = 0,
                [CALTAVIA.Infrastructure.Display("净值比例")] RATIO_EQUITY = 1,
                [CALTAVIA.Infrastructure.Display("固定手数")] FIXED = 2
            }
        }

        //外-交易账户绑定explain_symbol表


        public class T_L_TradeAccountBindSyb
        {
            public enum FollowMode
            {
                [CALTAVIA.Infrastructure.Display("实时模式")] REALTIME = 0
            }

            /// <summary>
            /// No member is 0, and ALL (3) equals ONLY_BUY | ONLY_SELL (1 | 2), so a bitwise test
            /// against either single direction also succeeds for ALL.
            /// </summary>
            public enum FollowType
            {
                [CALTAVIA.Infrastructure.Display("Only BUY")] ONLY_BUY = 1,
                [CALTAVIA.Infrastructure.Display("Only SELL")] ONLY_SELL = 2,
                [CALTAVIA.Infrastructure.Display("BUY & SELL")] ALL = 3
            }
        }

        //外-交易流水表


        public class T_L_OrderCommon
        {
            public enum Dire
            {
                [CALTAVIA.Infrastructure.Display("Buy")] BUY = 0,
                [CALTAVIA.Infrastructure.Display("Sell")] SELL = 1
            }

            /// <summary>
            /// Numbering skips 3 to 5; the MT variants are 6 and 7, each the plain check code plus
            /// 5.
            /// </summary>
            public enum Sign
            {
                NORMAL = 0,
                CHECK_OPEN = 1,
                CHECK_CLOSE = 2,
                CHECK_OPEN_MT = 6,
                CHECK_CLOSE_MT = 7
            }

            public enum Type
            {
                OPEN = 0,
                CLOSE = 1
            }
        }

        //外-交易信号表


        public class T_L_OrderSignal
        {
        }

        //外-交易跟单表


        public class T_L_OrderFollow
        {
            /// <summary>
            /// Codes are 1, 3 and 7 with no 0, so an unset ExStatus matches no named stage.
            /// </summary>
            public enum ExStatus
            {
                OPEN_PREPARE = 1,
                OPEN_SUCCESS = 3,
                CLOSE_SUCCESS = 7
            }
        }

        //MT4历史单


        public class T_C_HistoricalOrder
        {
            /// <summary>
            /// The tens digit groups the codes: 0 and 1 for trades, 10 and 11 for balance, 20 and
            /// 21 for credit. In is even and Out is odd, so code / 10 gives 0, 1 or 2 for the
            /// group.
            /// </summary>
            public enum Type
            {
                [CALTAVIA.Infrastructure.Display("Buy")] BUY = 0,
                [CALTAVIA.Infrastructure.Display("Sell")] SELL = 1,
                [CALTAVIA.Infrastructure.Display("Balance_In")] BALANCE_IN = 10,
                [CALTAVIA.Infrastructure.Display("Balance_Out")] BALANCE_OUT = 11,
                [CALTAVIA.Infrastructure.Display("Credit_In")] CREDIT_IN = 20,
                [CALTAVIA.Infrastructure.Display("Credit_Out")] CREDIT_OUT = 21
            }
        }
    }
}
