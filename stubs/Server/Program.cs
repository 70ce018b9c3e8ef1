// Stand-in for the social network's web server, which is not here: it starts the stand-in on
// 127.0.0.1 and prints its address and the data to give InitializeWoWonder.Initialize.
using System;
using System.Threading;

namespace StandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var at = Array.IndexOf(args, "--port");
            var server = Server.Start(at >= 0 && at + 1 < args.Length ? int.Parse(args[at + 1]) : 0);
            Console.WriteLine("Stand-in server on " + server.Address);
            Console.WriteLine("Data for Initialize: " + server.Data);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
