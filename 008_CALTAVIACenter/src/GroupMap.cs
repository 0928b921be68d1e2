/*
 * The orders of the connections grouped by account and ticket, as QuoteClientManage's order handler
 * reads them. Written by the next issue ("Accounts start and pause, signal orders are copied to
 * followers, follower risk is checked"): declared here with the members the handler uses.
 */
using TradingAPI.MT4Server;
using EnumTable = System.EnumData_.Table;

namespace CALTAVIA.Center
{
    public class GroupMap
    {
        public enum GroupManageType
        {
            Fixed,
        }

        public class QC_order
        {
            public QC_order(int account_user, int ticket) => throw new NotImplementedException(QuoteClientManage.Issue8);

            public int index_onOrderUpateEvent { get; set; }
            public bool localCloseMarket { get; set; }
            public Order? onOrderUpdateEvent_order { get; set; }
            public DateTime UpdateTime { get; set; }
            public UpdateAction updateAction { get; set; }
            public int source_ticket { get; set; }
            public EnumTable.T_L_OrderCommon.Type? order_type { get; set; }
            public string? Symbol { get; set; }
            public EnumTable.T_L_OrderCommon.Dire? Cmd { get; set; }
            public decimal? OpenPrice { get; set; }
            public GroupManageType groupManageType { get; set; }
        }
    }
}
