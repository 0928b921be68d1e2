/*
 * Stand-in MT4 trade server for the stand-in client library in stubs/MT4Client (line protocol in
 * its Wire.cs): accounts read from a text file, symbols whose quotes move on a timer, market orders
 * with increasing tickets, profit / equity / margin from the current prices, and a push of every
 * order change to each connection logged in to the account. Kept in memory only.
 */
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using TradingAPI.MT4Server;

namespace MT4Server
{
    /// <summary>
    /// Serves the line protocol over TCP on the loopback address, with one thread per connection:
    /// Serve reads requests, Handle answers them under the single _gate lock, and Serve writes "ok"
    /// with the records or "err" with a ServerException's reason. Accounts, open and closed orders,
    /// symbols and sessions live only in memory, and the quote timer and the console commands
    /// change them under the same lock. Open, Modify and Close push an "update" line and the
    /// account figures to the sessions logged in to that account, and Tick sends fresh quotes and
    /// figures to every logged-in session every 500 ms. A session counts for pushes only after a
    /// successful login.
    /// </summary>
    class AccountState
    {
        public int Login;
        public string Password;
        public double Balance;
        public readonly List<Order> Open = new List<Order>(), Closed = new List<Order>();
    }

    class Session
    {
        public int Token, Login;
        public TcpClient Tcp;
        public StreamWriter Writer;

        public void Send(IEnumerable<string> lines)
        {
            lock (this)
            {
                try
                {
                    foreach (var line in lines)
                        Writer.WriteLine(line);
                    Writer.Flush();
                }
                catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
                {
                    Tcp.Close();
                }
            }
        }
    }

    class TradeServer
    {
        /// <summary>
        /// In this stub every account has the same leverage of 100 for margin, whereas a real MT4
        /// server sets leverage per account.
        /// </summary>
        const int Leverage = 100;
        const double Eps = 1e-9;

        readonly object _gate = new object();
        readonly Dictionary<int, AccountState> _accounts;
        readonly Dictionary<string, SymbolInfo> _symbols = new Dictionary<string, SymbolInfo>();
        readonly Dictionary<string, int> _spreadPoints = new Dictionary<string, int>();
        readonly List<Session> _sessions = new List<Session>();
        readonly Random _random = new Random();
        int _nextTicket = 100001, _lastToken;
        TcpListener _listener;
        Timer _timer;

        public TradeServer(Dictionary<int, AccountState> accounts)
        {
            _accounts = accounts;
            AddSymbol("EURUSD", 5, 100000, 1.08500, 10);
            AddSymbol("GBPUSD", 5, 100000, 1.27000, 15);
            AddSymbol("USDJPY", 3, 100000, 150.000, 12);
            AddSymbol("XAUUSD", 2, 100, 2350.00, 30);
        }

        void AddSymbol(string name, int digits, double contractSize, double bid, int spreadPoints)
        {
            var point = Math.Pow(10, -digits);
            _symbols[name] = new SymbolInfo
            {
                Symbol = name, Digits = digits, Point = point, ContractSize = contractSize, LOTS_MIN = 0.01, LOTS_STEP = 0.01,
                Bid = bid, Ask = Math.Round(bid + spreadPoints * point, digits), LastBidTime = Wire.Unix(Now()),
            };
            _spreadPoints[name] = spreadPoints;
        }

        /// <summary>Lines "login password balance"; blank lines and lines starting with # are skipped.</summary>
        public static Dictionary<int, AccountState> ReadAccounts(string path)
        {
            var accounts = new Dictionary<int, AccountState>();
            foreach (var line in File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                var p = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                var login = int.Parse(p[0], CultureInfo.InvariantCulture);
                accounts[login] = new AccountState { Login = login, Password = p[1], Balance = Wire.D(p[2]) };
            }
            return accounts;
        }

        /// <summary>Listens on 127.0.0.1 (port 0: a free one) and starts the quote timer; returns the port.</summary>
        public int Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
            _timer = new Timer(_ => Tick(), null, 500, 500);
            return ((IPEndPoint)_listener.LocalEndpoint).Port;
        }

        void AcceptLoop()
        {
            while (true)
            {
                var tcp = _listener.AcceptTcpClient();
                new Thread(() => Serve(tcp)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient tcp)
        {
            var stream = tcp.GetStream();
            var session = new Session { Tcp = tcp, Token = Interlocked.Increment(ref _lastToken), Writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\n" } };
            var reader = new StreamReader(stream, new UTF8Encoding(false));
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var f = line.Split('\t');
                    if (f.Length < 2)
                        continue;
                    if (f[1] == "logout")
                        break;
                    List<string> reply;
                    try
                    {
                        var records = Handle(session, f);
                        reply = new List<string> { Wire.Line("ok", f[0], records.Count) };
                        reply.AddRange(records);
                    }
                    catch (Exception ex)
                    {
                        reply = new List<string> { Wire.Line("err", f[0], ex is ServerException ? ex.Message : "Invalid request") };
                    }
                    session.Send(reply);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
            }
            finally
            {
                lock (_gate)
                    _sessions.Remove(session);
                tcp.Close();
                if (session.Login != 0)
                    Console.WriteLine($"logout {session.Login} (connection {session.Token})");
            }
        }

        /// <summary>Answers one request with its reply records; a refusal throws ServerException.</summary>
        List<string> Handle(Session session, string[] f)
        {
            lock (_gate)
            {
                if (f[1] == "login")
                {
                    if (!_accounts.TryGetValue(Wire.I(f[2]), out var a))
                        throw new ServerException("Invalid account");
                    if (a.Password != f[3])
                        throw new ServerException("Invalid password");
                    session.Login = a.Login;
                    if (!_sessions.Contains(session))
                        _sessions.Add(session);
                    Console.WriteLine($"login {a.Login} (connection {session.Token})");
                    return AccountData(a);
                }
                if (session.Login == 0)
                    throw new ServerException("Not logged in");
                var acc = _accounts[session.Login];
                switch (f[1])
                {
                    case "refresh":
                        return AccountData(acc);
                    case "orders":
                        Own(acc, f[2]);
                        return acc.Open.Select(OrderRecord).ToList();
                    case "history":
                        Own(acc, f[2]);
                        var from = Wire.T(f[3]);
                        var to = Wire.T(f[4]);
                        return acc.Closed.Where(o => o.CloseTime >= from && o.CloseTime <= to).Select(OrderRecord).ToList();
                    case "order":
                        var ticket = Wire.I(f[2]);
                        var found = acc.Open.Concat(acc.Closed).FirstOrDefault(o => o.Ticket == ticket) ?? throw new ServerException("Invalid ticket");
                        return new List<string> { OrderRecord(found) };
                    case "open":
                        return new List<string> { OrderRecord(Open(acc, f[2], (Op)Wire.I(f[3]), Wire.D(f[4]), Wire.D(f[5]), Wire.D(f[6]), f[7], session.Token)) };
                    case "modify":
                        return new List<string> { OrderRecord(Modify(acc, Wire.I(f[2]), Wire.D(f[3]), Wire.D(f[4]), session.Token)) };
                    case "close":
                        return new List<string> { OrderRecord(Close(acc, Wire.I(f[2]), Wire.D(f[3]), session.Token)) };
                    default:
                        throw new ServerException("Invalid request");
                }
            }
        }

        static void Own(AccountState acc, string login)
        {
            if (Wire.I(login) != acc.Login)
                throw new ServerException("Invalid account");
        }

        List<string> AccountData(AccountState a)
        {
            var records = new List<string> { Wire.Record(AccountOf(a)) };
            records.AddRange(_symbols.Values.Select(Wire.Record));
            return records;
        }

        #region Trading (callers hold _gate)

        Order Open(AccountState acc, string symbol, Op type, double lots, double stoploss, double takeprofit, string comment, int token)
        {
            if (!_symbols.TryGetValue(symbol, out var s))
                throw new ServerException("Invalid symbol");
            if (type != Op.Buy && type != Op.Sell)
                throw new ServerException("Invalid trade parameters");
            CheckLots(s, lots);
            var o = new Order
            {
                Ticket = _nextTicket++, Symbol = symbol, Type = type, Lots = lots, OpenTime = Now(), OpenPrice = type == Op.Buy ? s.Ask : s.Bid,
                StopLoss = stoploss, TakeProfit = takeprofit, CloseTime = DateTime.MinValue, Comment = comment,
            };
            acc.Open.Add(o);
            Push(acc, UpdateAction.UA_OPEN, o, token);
            return o;
        }

        Order Modify(AccountState acc, int ticket, double stoploss, double takeprofit, int token)
        {
            var o = acc.Open.FirstOrDefault(x => x.Ticket == ticket) ?? throw new ServerException("Invalid ticket");
            o.StopLoss = stoploss;
            o.TakeProfit = takeprofit;
            Push(acc, UpdateAction.UA_MODIFY, o, token);
            return o;
        }

        /// <summary>lots of 0 or at least the order's close it all; fewer close that part and reopen the rest under a new ticket.</summary>
        Order Close(AccountState acc, int ticket, double lots, int token)
        {
            var o = acc.Open.FirstOrDefault(x => x.Ticket == ticket) ?? throw new ServerException("Invalid ticket");
            var s = _symbols[o.Symbol];
            Order rest = null;
            if (lots > 0 && lots < o.Lots - Eps)
            {
                var restLots = Math.Round(o.Lots - lots, 8);
                CheckLots(s, lots);
                CheckLots(s, restLots);
                rest = new Order
                {
                    Ticket = _nextTicket++, Symbol = o.Symbol, Type = o.Type, Lots = restLots, OpenTime = o.OpenTime, OpenPrice = o.OpenPrice,
                    StopLoss = o.StopLoss, TakeProfit = o.TakeProfit, CloseTime = DateTime.MinValue, Comment = $"from #{o.Ticket}",
                };
                o.Lots = lots;
            }
            Current(o);
            o.CloseTime = Now();
            acc.Balance = Math.Round(acc.Balance + o.Profit, 2);
            acc.Open.Remove(o);
            acc.Closed.Add(o);
            Push(acc, UpdateAction.UA_CLOSE, o, token);
            if (rest != null)
            {
                acc.Open.Add(rest);
                Push(acc, UpdateAction.UA_OPEN, rest, token);
            }
            return o;
        }

        static void CheckLots(SymbolInfo s, double lots)
        {
            var steps = lots / s.LOTS_STEP;
            if (lots < s.LOTS_MIN - Eps || Math.Abs(steps - Math.Round(steps)) > 1e-6)
                throw new ServerException("Invalid volume");
        }

        /// <summary>Sends the change and the account's new figures to every connection logged in to the account.</summary>
        void Push(AccountState acc, UpdateAction action, Order o, int token)
        {
            Current(o);
            Console.WriteLine($"{action} #{o.Ticket} {acc.Login} {o.Symbol} {o.Type} {o.Lots.ToString(CultureInfo.InvariantCulture)} profit {o.Profit.ToString(CultureInfo.InvariantCulture)} (connection {token})");
            var lines = new[] { Wire.Record(o, "update", action, token), Wire.Record(AccountOf(acc)) };
            foreach (var session in _sessions.Where(c => c.Login == acc.Login))
                session.Send(lines);
        }

        #endregion

        #region Prices and figures (callers hold _gate)

        /// <summary>For an open order: the current closing price and the floating profit.</summary>
        void Current(Order o)
        {
            if (o.CloseTime != DateTime.MinValue)
                return;
            var s = _symbols[o.Symbol];
            o.ClosePrice = o.Type == Op.Buy ? s.Bid : s.Ask;
            var money = (o.Type == Op.Buy ? o.ClosePrice - o.OpenPrice : o.OpenPrice - o.ClosePrice) * o.Lots * s.ContractSize;
            // The account is in USD: a USD-based pair's profit is in the quote currency.
            o.Profit = Math.Round(o.Symbol.StartsWith("USD") ? money / o.ClosePrice : money, 2);
        }

        Account AccountOf(AccountState a)
        {
            double profit = 0, margin = 0;
            foreach (var o in a.Open)
            {
                Current(o);
                profit += o.Profit;
                var s = _symbols[o.Symbol];
                margin += o.Lots * s.ContractSize / Leverage * (o.Symbol.StartsWith("USD") ? 1 : s.Bid);
            }
            var equity = Math.Round(a.Balance + profit, 2);
            return new Account { Balance = a.Balance, Equity = equity, Margin = Math.Round(margin, 2) };
        }

        string OrderRecord(Order o)
        {
            Current(o);
            return Wire.Record(o, "order");
        }

        static DateTime Now()
        {
            var t = DateTime.Now;
            return new DateTime(t.Ticks - t.Ticks % TimeSpan.TicksPerSecond);
        }

        /// <summary>Moves every quote by up to three points and sends the quotes and account figures to each logged-in connection.</summary>
        void Tick()
        {
            lock (_gate)
            {
                var time = Wire.Unix(Now());
                foreach (var s in _symbols.Values)
                {
                    // In this stub quotes move by a random step of -3 to +3 points on the timer,
                    // not from a price feed as on a real MT4 server; Ask is then rebuilt from the
                    // symbol's fixed spread.
                    s.Bid = Math.Round(s.Bid + _random.Next(-3, 4) * s.Point, s.Digits);
                    s.Ask = Math.Round(s.Bid + _spreadPoints[s.Symbol] * s.Point, s.Digits);
                    s.LastBidTime = time;
                }
                var quotes = _symbols.Values.Select(Wire.Record).ToList();
                foreach (var session in _sessions.Where(c => c.Login != 0))
                    session.Send(quotes.Concat(new[] { Wire.Record(AccountOf(_accounts[session.Login])) }));
            }
        }

        #endregion

        #region Console

        /// <summary>One console command: open &lt;login&gt; &lt;symbol&gt; buy|sell &lt;lots&gt;, close &lt;login&gt; &lt;ticket&gt;, list &lt;login&gt;.</summary>
        public string Command(string line)
        {
            var p = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0)
                return null;
            try
            {
                lock (_gate)
                {
                    if (p[0] == "open" && p.Length == 5 && (p[3] == "buy" || p[3] == "sell"))
                    {
                        var o = Open(Find(p[1]), p[2].ToUpperInvariant(), p[3] == "buy" ? Op.Buy : Op.Sell, Wire.D(p[4]), 0, 0, "", 0);
                        return $"opened #{o.Ticket} {o.Symbol} {p[3]} {p[4]} at {o.OpenPrice.ToString(CultureInfo.InvariantCulture)}";
                    }
                    if (p[0] == "close" && p.Length == 3)
                    {
                        var o = Close(Find(p[1]), Wire.I(p[2]), 0, 0);
                        return $"closed #{o.Ticket} at {o.ClosePrice.ToString(CultureInfo.InvariantCulture)}, profit {o.Profit.ToString(CultureInfo.InvariantCulture)}";
                    }
                    if (p[0] == "list" && p.Length == 2)
                    {
                        var acc = Find(p[1]);
                        var a = AccountOf(acc);
                        var lines = new List<string> { FormattableString.Invariant($"account {acc.Login}: balance {a.Balance} equity {a.Equity} margin {a.Margin} free margin {Math.Round(a.Equity - a.Margin, 2)}") };
                        lines.AddRange(acc.Open.Select(o => FormattableString.Invariant($"#{o.Ticket} {o.Symbol} {o.Type.ToString().ToLowerInvariant()} {o.Lots} open {o.OpenPrice} now {o.ClosePrice} profit {o.Profit} {o.Comment}")));
                        return string.Join(Environment.NewLine, lines);
                    }
                }
            }
            catch (ServerException ex)
            {
                return "error: " + ex.Message;
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                return "error: bad number";
            }
            return "commands: open <login> <symbol> buy|sell <lots> | close <login> <ticket> | list <login>";
        }

        AccountState Find(string login)
        {
            if (int.TryParse(login, out var n) && _accounts.TryGetValue(n, out var a))
                return a;
            throw new ServerException("Invalid account");
        }

        #endregion
    }
}
