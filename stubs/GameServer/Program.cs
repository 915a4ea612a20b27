// Stand-in for the game's server: `dotnet run --project stubs/GameServer -- 2052` serves http://127.0.0.1:2052/ until killed.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var server = new Server(args.Length > 0 ? int.Parse(args[0]) : 2052);
            server.Start();
            Console.WriteLine("Game server stand-in on http://127.0.0.1:" + server.Port + "/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
