/*
 * Stand-in for the vendor's MT4 client library (TradingAPI.MT4Server): the data types that the
 * client hands out. Written from this project's calls, not from the vendor's library.
 */
namespace TradingAPI.MT4Server
{
    /// <summary>Order type: market orders only.</summary>
    public enum Op
    {
        Buy = 0,
        Sell = 1,
    }

    /// <summary>What happened to the order that an OnOrderUpdate reports.</summary>
    public enum UpdateAction
    {
        UA_OPEN = 0,
        UA_MODIFY = 1,
        UA_CLOSE = 2,
    }

    /// <summary>An open or closed order. For an open order ClosePrice is the current closing price and Profit the floating profit.</summary>
    public class Order
    {
        public int Ticket { get; set; }
        public string Symbol { get; set; }
        public Op Type { get; set; }
        public double Lots { get; set; }
        public DateTime OpenTime { get; set; }
        public double OpenPrice { get; set; }
        public double StopLoss { get; set; }
        public double TakeProfit { get; set; }
        /// <summary>DateTime.MinValue while the order is open.</summary>
        public DateTime CloseTime { get; set; }
        public double ClosePrice { get; set; }
        /// <summary>In the account currency (USD).</summary>
        public double Profit { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>The logged-in account as the server last reported it.</summary>
    public class Account
    {
        public double Balance { get; internal set; }
        public double Equity { get; internal set; }
        public double Margin { get; internal set; }
    }

    /// <summary>A symbol's trading settings and its last quote.</summary>
    public class SymbolInfo
    {
        public string Symbol { get; internal set; }
        public int Digits { get; internal set; }
        public double Point { get; internal set; }
        public double ContractSize { get; internal set; }
        public double LOTS_MIN { get; internal set; }
        public double LOTS_STEP { get; internal set; }
        public double Bid { get; internal set; }
        public double Ask { get; internal set; }
        /// <summary>Server time of the last quote, in seconds since 1970-01-01.</summary>
        public long LastBidTime { get; internal set; }
    }

    /// <summary>Where the client connects to.</summary>
    public class ConnectionInfo
    {
        public string Host { get; set; }
        public int Port { get; set; }
    }

    public class OrderUpdateEventArgs : EventArgs
    {
        public int Ticket { get; internal set; }
        public Order Order { get; internal set; }
        public UpdateAction updateAction { get; internal set; }
        /// <summary>Token of the server connection whose request made the change; 0 for a trade typed on the server's console.</summary>
        public int? srcToken { get; internal set; }
    }

    /// <summary>The server refused a request; Message is the server's reason (e.g. "Invalid password", "Invalid ticket").</summary>
    public class ServerException : Exception
    {
        public ServerException(string message) : base(message) { }
    }
}
