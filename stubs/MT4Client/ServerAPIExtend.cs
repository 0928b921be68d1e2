/*
 * Stand-in for the vendor's MT4 client library (ServerAPIExtend): extension members of QuoteClient
 * that this project calls (sAccount, IP, Trans, ReSendData, GetOpenOrders2). A file that uses them
 * needs `using ServerAPIExtend;`. Written from this project's calls, not from the vendor's library.
 */
using System.Net;
using TradingAPI.MT4Server;

namespace ServerAPIExtend
{
    public static class QuoteClientExtend
    {
        extension(QuoteClient qc)
        {
            /// <summary>The account number the client logs in with.</summary>
            public int sAccount => qc.User;

            /// <summary>The server's address: the connected end, else Connection.Host when it is an address, else IPAddress.None.</summary>
            public IPAddress IP => qc.RemoteAddress ?? (IPAddress.TryParse(qc.Connection.Host, out var ip) ? ip : IPAddress.None);

            public Trans Trans => new Trans(qc);

            /// <summary>Asks the server for the account and symbol data again; throws IOException when the connection is gone.</summary>
            public void ReSendData() => qc.Refresh();

            /// <summary>Open orders of the account (it must be the logged-in one) opened between from and to (server time).</summary>
            public Order[] GetOpenOrders2(int account, DateTime from, DateTime to)
                => QuoteClient.ToOrders(qc.Request("orders", account)).Where(o => o.OpenTime >= from && o.OpenTime <= to).ToArray();
        }
    }

    /// <summary>Price arithmetic on the client's current quotes.</summary>
    public class Trans
    {
        readonly QuoteClient _qc;

        public Trans(QuoteClient qc)
        {
            _qc = qc;
        }

        /// <summary>Distance in points between the order's open price and its current closing price (Bid for a buy, Ask for a sell), without sign.</summary>
        public double GetProfitPoint(Order order)
        {
            var s = _qc.Symbols[order.Symbol];
            var close = order.Type == Op.Buy ? s.Bid : s.Ask;
            return Math.Round(Math.Abs(close - order.OpenPrice) / s.Point);
        }
    }
}
