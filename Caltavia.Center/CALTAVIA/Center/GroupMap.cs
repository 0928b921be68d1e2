/*
 * The orders of the connections grouped by account and ticket, as QuoteClientManage's order handler
 * reads them: each order event first records its order here (symbol, side, price, whether the
 * program opened it as a copy and of which source ticket), then the handler finds it again with
 * the index of this event. Safe for several threads.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using TradingAPI.MT4Server;
using EnumTable = System.EnumData_.Table;

namespace CALTAVIA.Center
{
    public class GroupMap
    {
        /// <summary>
        /// Fixed: a copy the program opened for a signal order (its comment names the source);
        /// Manual: any other order of the account.
        /// </summary>
        public enum GroupManageType
        {
            Fixed,
            Manual,
        }

        readonly ConcurrentDictionary<(int account_user, int ticket), QC_order> _orders = new ConcurrentDictionary<(int account_user, int ticket), QC_order>();

        /// <summary>
        /// The recorded order of the key's account and ticket, or null; index is the number of this
        /// event for the order (one more than the last stored).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public QC_order? Get(QC_order key, out int index)
        {
            _orders.TryGetValue((key.account_user, key.ticket), out var order);
            index = order == null ? 0 : order.index_onOrderUpateEvent + 1;
            return order;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Set(QC_order order) => _orders[(order.account_user, order.ticket)] = order;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Remove(QC_order key) => _orders.TryRemove((key.account_user, key.ticket), out _);

        public class QC_order
        {
            public QC_order(int account_user, int ticket)
            {
                this.account_user = account_user;
                this.ticket = ticket;
            }

            public int account_user { get; }
            public int ticket { get; }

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
