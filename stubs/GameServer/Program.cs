// Stand-in for the game's web service: the console start of GameServer (see GameServer.cs). The
// port is the first argument, else 5180; it listens on 127.0.0.1 only. Each line of standard input
// is a viewer's action (GameServer.Command).
using System;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port;
            if (!(args.Length > 0 && int.TryParse(args[0], out port)))
            {
                port = 5180;
            }
            GameServer server = new GameServer(port);
            server.Start();
            Console.WriteLine("Game server on http://127.0.0.1:" + port + "/; type viewer actions, e.g. \"join alice\"");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length > 0)
                {
                    Console.WriteLine(server.Command(line));
                }
            }
            server.Stop();
        }
    }
}
