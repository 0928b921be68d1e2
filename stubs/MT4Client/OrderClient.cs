/*
 * Stand-in for the vendor's MT4 client library (TradingAPI.MT4Server.OrderClient): the trade calls,
 * sent over the connection of the QuoteClient it is made for. Written from this project's calls,
 * not from the vendor's library.
 */
namespace TradingAPI.MT4Server
{
    public class OrderClient
    {
        readonly QuoteClient _qc;

        public OrderClient(QuoteClient qc)
        {
            _qc = qc;
        }

        /// <summary>
        /// Opens a market order at the current Ask (buy) or Bid (sell); price and slippage are taken in
        /// the caller's form but not checked. Refusals: "Invalid symbol", "Invalid volume" (below the
        /// symbol's minimum or off its step).
        /// </summary>
        public Order OpenOrder(string symbol, Op type, double volume, decimal price, int slippage, double stoploss, double takeprofit, string comment)
            => QuoteClient.ToOrders(_qc.Request("open", symbol, type, volume, stoploss, takeprofit, comment ?? "")).First();

        /// <summary>Sets the stop loss and take profit of an open order (symbol, type, volume and price name the order as the caller knows it).</summary>
        public Order ModifyOrder(int ticket, string symbol, Op type, double volume, double price, double stoploss, double takeprofit)
            => QuoteClient.ToOrders(_qc.Request("modify", ticket, stoploss, takeprofit)).First();

        /// <summary>
        /// Closes lots of an open order at the current Bid (buy) or Ask (sell) and returns the closed
        /// order. Fewer lots than the order holds close that part under the same ticket and leave the
        /// rest open under a new ticket (comment "from #ticket"). Refusal: "Invalid ticket".
        /// </summary>
        public Order CloseOrder(int ticket, double lots)
            => QuoteClient.ToOrders(_qc.Request("close", ticket, lots)).First();
    }
}
