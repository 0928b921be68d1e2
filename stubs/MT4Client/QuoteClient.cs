/*
 * Stand-in for the vendor's MT4 client library (TradingAPI.MT4Server.QuoteClient): one logged-in
 * connection to an MT4 trade server (here the stand-in server of stubs/MT4Server, over the line
 * protocol of Wire.cs). A background thread reads the server's replies and pushes; events are raised
 * in order on the thread pool, so a handler may call the client again. Written from this project's
 * calls, not from the vendor's library.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace TradingAPI.MT4Server
{
    public class QuoteClient
    {
        const int ConnectTimeoutMs = 5000, RequestTimeoutMs = 10000;

        readonly object _sendLock = new object(), _eventLock = new object();
        readonly Dictionary<int, TaskCompletionSource<List<string[]>>> _pending = new Dictionary<int, TaskCompletionSource<List<string[]>>>();
        int _lastId;
        TcpClient _tcp;
        StreamWriter _writer;
        Task _events = Task.CompletedTask;
        volatile bool _loggedIn;

        /// <summary>Account number to log in with.</summary>
        public int User { get; set; }
        public string Password { get; set; }
        public ConnectionInfo Connection { get; } = new ConnectionInfo();

        /// <summary>The account as last reported by the server (every tick and after each order change); null before login.</summary>
        public Account Account { get; private set; }
        public IReadOnlyDictionary<string, SymbolInfo> Symbols { get; private set; } = new Dictionary<string, SymbolInfo>();
        /// <summary>Server time of the last quote received.</summary>
        public DateTime ServerTime { get; private set; }
        /// <summary>Local time of the last quote received.</summary>
        public DateTime LastOnTick { get; private set; }
        /// <summary>Logged in and the connection still open.</summary>
        public bool IsConnected => _loggedIn && Connected();
        internal IPAddress RemoteAddress { get; private set; }

        public event EventHandler<OrderUpdateEventArgs> OnOrderUpdate;

        /// <summary>The TCP connection to the server is open.</summary>
        public bool Connected() => _tcp?.Client?.Connected == true;

        /// <summary>Connects to Connection.Host:Port and logs in as User; a refused login throws ServerException, an unreachable server IOException.</summary>
        public void Connect()
        {
            Disconnect();
            var tcp = new TcpClient();
            try
            {
                var ar = tcp.BeginConnect(Connection.Host, Connection.Port, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(ConnectTimeoutMs))
                    throw new TimeoutException("timeout");
                tcp.EndConnect(ar);
            }
            catch (Exception ex)
            {
                tcp.Close();
                throw new IOException($"Cannot connect to {Connection.Host}:{Connection.Port}: {ex.Message}", ex);
            }
            tcp.NoDelay = true;
            _tcp = tcp;
            RemoteAddress = ((IPEndPoint)tcp.Client.RemoteEndPoint).Address;
            var stream = tcp.GetStream();
            _writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
            var reader = new StreamReader(stream, new UTF8Encoding(false));
            new Thread(() => ReadLoop(tcp, reader)) { IsBackground = true, Name = "MT4Client reader " + User }.Start();
            try
            {
                Apply(Request("login", User, Password), false);
                LastOnTick = DateTime.Now;
                _loggedIn = true;
            }
            catch
            {
                Disconnect();
                throw;
            }
        }

        /// <summary>Logs out and closes the connection.</summary>
        public void Disconnect()
        {
            var tcp = _tcp;
            if (tcp == null)
                return;
            _loggedIn = false;
            _tcp = null;
            try { lock (_sendLock) _writer.WriteLine(Wire.Line(0, "logout")); } catch { }
            tcp.Close();
        }

        /// <summary>
        /// Opens a market order at the current Ask (buy) or Bid (sell); price and slippage are taken in
        /// the caller's form but not checked. Refusals: "Invalid symbol", "Invalid volume" (below the
        /// symbol's minimum or off its step).
        /// </summary>
        public Order OpenOrder(string symbol, Op type, double volume, decimal price, int slippage, double stoploss, double takeprofit, string comment)
            => ToOrders(Request("open", symbol, type, volume, stoploss, takeprofit, comment ?? "")).First();

        /// <summary>Sets the stop loss and take profit of an open order (symbol, type, volume and price name the order as the caller knows it).</summary>
        public Order ModifyOrder(int ticket, string symbol, Op type, double volume, double price, double stoploss, double takeprofit)
            => ToOrders(Request("modify", ticket, stoploss, takeprofit)).First();

        /// <summary>
        /// Closes lots of an open order at the current Bid (buy) or Ask (sell) and returns the closed
        /// order. Fewer lots than the order holds close that part under the same ticket and leave the
        /// rest open under a new ticket (comment "from #ticket"). Refusal: "Invalid ticket".
        /// </summary>
        public Order CloseOrder(int ticket, double lots) => ToOrders(Request("close", ticket, lots)).First();

        /// <summary>Orders of the account (it must be the logged-in one) closed between from and to (server time).</summary>
        public Order[] GetOrdersHistory(int account, DateTime from, DateTime to) => ToOrders(Request("history", account, from, to));

        /// <summary>The open or closed order with this ticket; refused with "Invalid ticket" when the account has none.</summary>
        public Order SelectOrder(int ticket) => ToOrders(Request("order", ticket)).First();

        internal static Order[] ToOrders(List<string[]> records) => records.Where(r => r[0] == "order").Select(r => Wire.ToOrder(r, 1)).ToArray();

        /// <summary>Asks the server for the account and the symbols again (ServerAPIExtend.ReSendData).</summary>
        internal void Refresh() => Apply(Request("refresh"), false);

        /// <summary>Sends one request and waits for its reply records; a refusal throws ServerException with the server's reason.</summary>
        internal List<string[]> Request(params object[] args)
        {
            if (!Connected())
                throw new IOException("Not connected");
            var id = Interlocked.Increment(ref _lastId);
            var tcs = new TaskCompletionSource<List<string[]>>();
            lock (_pending) _pending[id] = tcs;
            try
            {
                lock (_sendLock) _writer.WriteLine(Wire.Line(new object[] { id }.Concat(args).ToArray()));
                if (!tcs.Task.Wait(RequestTimeoutMs))
                    throw new TimeoutException($"Timeout waiting for the reply to {args[0]}");
                return tcs.Task.Result;
            }
            catch (AggregateException ae)
            {
                throw ae.InnerException;
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
                throw new IOException("Connection lost", ex);
            }
            finally
            {
                lock (_pending) _pending.Remove(id);
            }
        }

        void ReadLoop(TcpClient tcp, StreamReader reader)
        {
            Exception error = null;
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var f = line.Split('\t');
                    switch (f[0])
                    {
                        case "ok":
                            var records = new List<string[]>();
                            for (int n = Wire.I(f[2]); n > 0; n--)
                                records.Add(reader.ReadLine().Split('\t'));
                            Complete(Wire.I(f[1]), t => t.TrySetResult(records));
                            break;
                        case "err":
                            Complete(Wire.I(f[1]), t => t.TrySetException(new ServerException(f[2])));
                            break;
                        case "update":
                            var order = Wire.ToOrder(f, 3);
                            var args = new OrderUpdateEventArgs { Ticket = order.Ticket, Order = order, updateAction = (UpdateAction)Wire.I(f[1]), srcToken = Wire.I(f[2]) };
                            Raise(() => OnOrderUpdate?.Invoke(this, args));
                            break;
                        default:
                            Apply(new List<string[]> { f }, true);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                error = ex;
            }
            List<TaskCompletionSource<List<string[]>>> waiting;
            lock (_pending) waiting = _pending.Values.ToList();
            foreach (var t in waiting)
                t.TrySetException(new IOException("Connection lost", error));
            // A connection still current here was lost rather than closed by Disconnect.
            if (_tcp == tcp)
            {
                _loggedIn = false;
                _tcp = null;
                tcp.Close();
            }
        }

        void Complete(int id, Action<TaskCompletionSource<List<string[]>>> act)
        {
            TaskCompletionSource<List<string[]>> tcs;
            lock (_pending) _pending.TryGetValue(id, out tcs);
            if (tcs != null)
                act(tcs);
        }

        /// <summary>Takes account and symbol records, from a reply or pushed on a tick.</summary>
        void Apply(List<string[]> records, bool pushed)
        {
            Dictionary<string, SymbolInfo> fresh = null;
            foreach (var r in records)
            {
                if (r[0] == "account")
                    Account = Wire.ToAccount(r);
                else if (r[0] == "symbol")
                {
                    var s = Wire.ToSymbol(r);
                    ServerTime = Wire.FromUnix(s.LastBidTime);
                    if (pushed && Symbols.TryGetValue(s.Symbol, out var known))
                    {
                        known.Bid = s.Bid;
                        known.Ask = s.Ask;
                        known.LastBidTime = s.LastBidTime;
                        LastOnTick = DateTime.Now;
                    }
                    else
                        (fresh ??= new Dictionary<string, SymbolInfo>(Symbols.ToDictionary(p => p.Key, p => p.Value)))[s.Symbol] = s;
                }
            }
            if (fresh != null)
                Symbols = fresh;
        }

        /// <summary>Runs event handlers one after another, in the order the pushes came, off the reader thread.</summary>
        void Raise(Action handler)
        {
            lock (_eventLock)
                _events = _events.ContinueWith(_ => handler(), TaskScheduler.Default);
        }
    }
}
