/*
 * Stand-in MT4 trade server (see TradeServer.cs): mono MT4Server.exe <port> <accounts.txt>.
 * Port 0 picks a free port; the line "listening on 127.0.0.1:<port>" says it is ready. Trades typed
 * on the console act for any account; when the console input ends the server keeps running.
 */
namespace MT4Server
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("usage: mono MT4Server.exe <port> <accounts.txt>");
                return 2;
            }
            var server = new TradeServer(TradeServer.ReadAccounts(args[1]));
            Console.WriteLine($"listening on 127.0.0.1:{server.Start(port)}");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var answer = server.Command(line);
                if (answer != null)
                    Console.WriteLine(answer);
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
