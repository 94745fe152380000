// Stand-in for Twitch's chat (its IRC server): takes the client's nick (NICK) and the channels it
// joins (JOIN), and relays each chat line (PRIVMSG) to the other members of the channel. Lines
// typed on standard input are said in every joined channel, as "nick: text" or, with no nick, as
// the user "viewer".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ChatServer
{
    public class ChatServer
    {
        private const string HostName = "chat.local";

        private class Client
        {
            public TcpClient Tcp;
            public StreamWriter Writer;
            public string Nick;
            public readonly HashSet<string> Channels = new HashSet<string>();
        }

        private readonly TcpListener _listener;
        private readonly List<Client> _clients = new List<Client>();
        private readonly object _lock = new object();

        public ChatServer(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>The port listened on (the one chosen by the system when 0 was asked).</summary>
        public int Port
        {
            get { return ((IPEndPoint) _listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            _listener.Start();
            Thread accept = new Thread(Accept);
            accept.IsBackground = true;
            accept.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            lock (_lock)
            {
                foreach (Client client in _clients)
                {
                    client.Tcp.Close();
                }
                _clients.Clear();
            }
        }

        /// <summary>The nicks of the clients that joined the channel ("#name").</summary>
        public List<string> Members(string channel)
        {
            List<string> members = new List<string>();
            lock (_lock)
            {
                foreach (Client client in _clients)
                {
                    if (client.Channels.Contains(channel))
                    {
                        members.Add(client.Nick);
                    }
                }
            }
            return members;
        }

        /// <summary>Says the text in every channel that someone joined, as the user nick.</summary>
        public void Say(string nick, string text)
        {
            HashSet<string> channels = new HashSet<string>();
            lock (_lock)
            {
                foreach (Client client in _clients)
                {
                    channels.UnionWith(client.Channels);
                }
            }
            foreach (string channel in channels)
            {
                Relay(null, channel, Prefix(nick) + " PRIVMSG " + channel + " :" + text);
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient tcp = _listener.AcceptTcpClient();
                    Thread serve = new Thread(() => Serve(tcp));
                    serve.IsBackground = true;
                    serve.Start();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        private void Serve(TcpClient tcp)
        {
            Client client = new Client { Tcp = tcp };
            try
            {
                NetworkStream stream = tcp.GetStream();
                StreamReader reader = new StreamReader(stream);
                client.Writer = new StreamWriter(stream) { NewLine = "\r\n", AutoFlush = true };
                lock (_lock)
                {
                    _clients.Add(client);
                }
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Handle(client, line);
                }
            }
            catch (Exception)
            {
                // The connection was closed.
            }
            lock (_lock)
            {
                _clients.Remove(client);
            }
            tcp.Close();
        }

        /// <summary>
        /// Only NICK, JOIN and PRIVMSG are acted on, and nothing is ever sent back for them. Other
        /// commands such as PASS, CAP and PING are ignored. Twitch's chat server, by contrast,
        /// greets a login with numbered welcome replies and answers PING with PONG.
        /// </summary>
        private void Handle(Client client, string line)
        {
            string[] parts = line.Split(new[] { ' ' }, 3);
            string command = parts[0].ToUpperInvariant();
            string argument = parts.Length > 1 ? parts[1] : string.Empty;
            switch (command)
            {
                case "NICK":
                    client.Nick = argument.ToLowerInvariant();
                    break;
                case "JOIN":
                    // A JOIN is only recorded here. Twitch's chat server echoes the JOIN back to
                    // the client and follows it with a names list.
                    foreach (string channel in argument.ToLowerInvariant().Split(','))
                    {
                        lock (_lock)
                        {
                            client.Channels.Add(channel);
                        }
                    }
                    break;
                case "PRIVMSG":
                    string text = parts.Length > 2 ? parts[2] : string.Empty;
                    Relay(client, argument.ToLowerInvariant(), Prefix(client.Nick) + " PRIVMSG " + argument.ToLowerInvariant() + " " + text);
                    break;
            }
        }

        /// <summary>Sends the line to every member of the channel except its sender.</summary>
        private void Relay(Client sender, string channel, string line)
        {
            List<Client> members = new List<Client>();
            lock (_lock)
            {
                foreach (Client client in _clients)
                {
                    if (client != sender && client.Channels.Contains(channel))
                    {
                        members.Add(client);
                    }
                }
            }
            foreach (Client member in members)
            {
                Send(member, line);
            }
        }

        private static void Send(Client client, string line)
        {
            try
            {
                lock (client)
                {
                    client.Writer.WriteLine(line);
                }
            }
            catch (Exception)
            {
                client.Tcp.Close();
            }
        }

        private static string Prefix(string nick)
        {
            return ":" + nick + "!" + nick + "@" + nick + "." + HostName;
        }
    }
}
