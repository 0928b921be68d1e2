/*
 * Stand-in for the vendor's MT4 client library (TradingAPI.MT4Server.OrderClient): the project names
 * the type (QuoteClientReal.OrderChannel) and calls none of its members; the trade calls are
 * QuoteClient's. Written from this project's calls, not from the vendor's library.
 */
namespace TradingAPI.MT4Server
{
    public class OrderClient
    {
    }
}
