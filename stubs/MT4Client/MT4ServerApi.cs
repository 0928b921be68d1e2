/*
 * Stand-in for the vendor's MT4 client library (MT4ServerApi): a trade server entry as the client
 * knows it. Written from this project's calls, not from the vendor's library.
 */
namespace MT4ServerApi
{
    public class L_Server
    {
        public string Name { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
    }
}
