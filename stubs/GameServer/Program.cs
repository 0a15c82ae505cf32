// Stand-in for the game's server: the console program that runs it until Ctrl+C or the end of its input.
using System;
using System.Threading;

namespace ServerStandIn
{
    static class Program
    {
        /// <summary>
        /// Usage: GameServer [port]; port 0 or none listens on a free port.
        /// </summary>
        static int Main(string[] args)
        {
            int port = 0;
            if (args.Length > 1 || (args.Length == 1 && !int.TryParse(args[0], out port)) || port < 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: GameServer [port]");
                return 2;
            }
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            Thread input = new Thread(() =>
            {
                Console.In.ReadToEnd();
                stop.Set();
            });
            input.IsBackground = true;
            using (GameServerStandIn server = GameServerStandIn.Start(port))
            {
                Console.WriteLine(server.Url);
                input.Start();
                stop.WaitOne();
            }
            return 0;
        }
    }
}
