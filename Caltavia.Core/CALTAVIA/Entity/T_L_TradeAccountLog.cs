/*
 * One step of an account's start: the account, its type, the status reached and the progress
 * message (QuoteClientManage.AccountStartAsync writes one row per step), keyed by its own id, with its time.
 */
using System;

namespace CALTAVIA.Entity
{
    [Serializable]
    public class T_L_TradeAccountLog
    {
        public string TradeAccountLogId { get; set; }

        public int account { get; set; }

        public int type { get; set; }

        public string progressNoticeMsg { get; set; }

        public EnumData_.Table.T_L_TradeAccount.InnerStatus innerStatus { get; set; }

        public DateTime CreateTime { get; set; } = DateTime.Now;
    }
}
