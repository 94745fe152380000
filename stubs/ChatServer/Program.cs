// Stand-in for Twitch's chat: the console start of ChatServer (see ChatServer.cs). The port is
// the first argument, else TWITCH_IRC_PORT, else 6667; it listens on 127.0.0.1 only.
using System;

namespace ChatServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port;
            if (!(args.Length > 0 && int.TryParse(args[0], out port)) &&
                !int.TryParse(Environment.GetEnvironmentVariable("TWITCH_IRC_PORT"), out port))
            {
                port = 6667;
            }
            ChatServer server = new ChatServer(port);
            server.Start();
            Console.WriteLine("Chat on 127.0.0.1:" + server.Port + "; type \"nick: text\" to chat");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && line.IndexOf(' ') > colon)
                {
                    server.Say(line.Substring(0, colon).Trim().ToLowerInvariant(), line.Substring(colon + 1).Trim());
                }
                else if (line.Length > 0)
                {
                    server.Say("viewer", line);
                }
            }
            server.Stop();
        }
    }
}
