/*
 * Stand-in for the vendor's MT4 client library: the line protocol shared by this client and the
 * stand-in server (stubs/MT4Server). One message per line, fields separated by tabs:
 *   request   <id> <command> <args...>          login, refresh, orders, history, order, open, modify, close, logout
 *   reply     ok <id> <n>  then n record lines, or  err <id> <message>
 *   records   account ... | symbol ... | order ...  (also pushed alone: account and symbol on every tick)
 *   push      update <action> <srcToken> <order fields...>
 */
using System.Globalization;

namespace TradingAPI.MT4Server
{
    internal static class Wire
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        public static string Line(params object[] fields) => string.Join("\t", fields.Select(Text));

        static string Text(object v) => v switch
        {
            null => "",
            double d => d.ToString("R", Inv),
            DateTime t => t.ToString("yyyy-MM-ddTHH:mm:ss", Inv),
            Enum e => Convert.ToInt32(e).ToString(Inv),
            IFormattable f => f.ToString(null, Inv),
            _ => v.ToString().Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' '),
        };

        public static double D(string s) => double.Parse(s, Inv);
        public static int I(string s) => int.Parse(s, Inv);
        public static DateTime T(string s) => DateTime.ParseExact(s, "yyyy-MM-ddTHH:mm:ss", Inv);
        public static long Unix(DateTime t) => (long)(t - Epoch).TotalSeconds;
        public static DateTime FromUnix(long s) => Epoch.AddSeconds(s);

        /// <summary>An order record ("order" head) or an update push ("update", action, srcToken head).</summary>
        public static string Record(Order o, params object[] head) =>
            Line(head.Concat(new object[] { o.Ticket, o.Symbol, o.Type, o.Lots, o.OpenTime, o.OpenPrice, o.StopLoss, o.TakeProfit, o.CloseTime, o.ClosePrice, o.Profit, o.Comment }).ToArray());

        public static Order ToOrder(string[] f, int i) => new Order
        {
            Ticket = I(f[i]), Symbol = f[i + 1], Type = (Op)I(f[i + 2]), Lots = D(f[i + 3]), OpenTime = T(f[i + 4]), OpenPrice = D(f[i + 5]),
            StopLoss = D(f[i + 6]), TakeProfit = D(f[i + 7]), CloseTime = T(f[i + 8]), ClosePrice = D(f[i + 9]), Profit = D(f[i + 10]), Comment = f[i + 11],
        };

        public static string Record(Account a) => Line("account", a.Balance, a.Equity, a.Margin);

        public static Account ToAccount(string[] f) => new Account { Balance = D(f[1]), Equity = D(f[2]), Margin = D(f[3]) };

        public static string Record(SymbolInfo s) => Line("symbol", s.Symbol, s.Digits, s.Point, s.ContractSize, s.LOTS_MIN, s.LOTS_STEP, s.Bid, s.Ask, s.LastBidTime);

        public static SymbolInfo ToSymbol(string[] f) => new SymbolInfo
        {
            Symbol = f[1], Digits = I(f[2]), Point = D(f[3]), ContractSize = D(f[4]), LOTS_MIN = D(f[5]), LOTS_STEP = D(f[6]),
            Bid = D(f[7]), Ask = D(f[8]), LastBidTime = long.Parse(f[9], Inv),
        };
    }
}
