using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using App.Server;
using Assets.Scripts.Controllers.Engine;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game.Twitch
{
    /// <summary>
    /// The streamer's chat over IRC. Init logs in with the channel and token of the options
    /// (PASS, NICK, JOIN #channel) on a background thread; each chat line (PRIVMSG) is handed on
    /// the main thread to TwitchInteractionController as the vote of its sender. The chat's address
    /// is TWITCH_IRC_HOST and TWITCH_IRC_PORT, Twitch's chat when they are not set.
    /// </summary>
    public class TwitchIRC : MonoBehaviour
    {
        private const string DefaultHost = "irc.chat.twitch.tv";
        private const int DefaultPort = 6667;

        /// <summary>The connection of the last Init; null before the first and when Twitch is off.</summary>
        public static TcpClient sock;

        private static StreamWriter writer;
        private static string channel;
        private static readonly object writeLock = new object();
        private static readonly ConcurrentQueue<string[]> received = new ConcurrentQueue<string[]>();
        /// <summary>What was said while the connection was being made; it goes out once logged in.</summary>
        private static readonly List<string> pending = new List<string>();

        /// <summary>
        /// Drops the connection there is and, when Twitch is on and not offline, opens a new one.
        /// </summary>
        public void Init()
        {
            Close();

            GameOptionsController options = GameOptionsController.Instance;
            if (!options.IsTwitchEnable() || options.IsTwitchOfflineEnable())
            {
                return;
            }

            channel = ServerRequest.Session;
            string oauth = options.GetTwitchOauth().Trim();
            if (!oauth.StartsWith("oauth:"))
            {
                oauth = "oauth:" + oauth;
            }

            string host = Environment.GetEnvironmentVariable("TWITCH_IRC_HOST");
            if (string.IsNullOrEmpty(host))
            {
                host = DefaultHost;
            }
            int port;
            if (!int.TryParse(Environment.GetEnvironmentVariable("TWITCH_IRC_PORT"), out port))
            {
                port = DefaultPort;
            }

            TcpClient client = new TcpClient();
            sock = client;
            string nick = channel;
            Thread thread = new Thread(() => Run(client, host, port, oauth, nick));
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Says the text in the channel's chat; while the connection is being made, once it is up.
        /// Nothing when there is no connection (Twitch off) or it was lost.
        /// </summary>
        public void SendMessage(string message)
        {
            lock (writeLock)
            {
                if (sock == null)
                {
                    return;
                }
                if (writer == null)
                {
                    pending.Add(message);
                    return;
                }
                if (!sock.Connected)
                {
                    return;
                }
                try
                {
                    writer.WriteLine("PRIVMSG #" + channel + " :" + message);
                }
                catch (Exception)
                {
                    sock.Close();
                }
            }
        }

        public void Update()
        {
            string[] line;
            while (received.TryDequeue(out line))
            {
                TwitchInteractionController.Instance.AddCommand(line[0], line[1]);
            }
        }

        public void OnDestroy()
        {
            Close();
        }

        private static void Close()
        {
            lock (writeLock)
            {
                if (sock != null)
                {
                    sock.Close();
                }
                sock = null;
                writer = null;
                pending.Clear();
            }
            string[] line;
            while (received.TryDequeue(out line))
            {
            }
        }

        private static void Run(TcpClient client, string host, int port, string oauth, string nick)
        {
            try
            {
                client.Connect(host, port);
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream);
                StreamWriter output = new StreamWriter(stream);
                output.NewLine = "\r\n";
                output.AutoFlush = true;
                lock (writeLock)
                {
                    if (sock != client)
                    {
                        client.Close();
                        return;
                    }
                    writer = output;
                    output.WriteLine("PASS " + oauth);
                    output.WriteLine("NICK " + nick);
                    output.WriteLine("JOIN #" + nick);
                    foreach (string message in pending)
                    {
                        output.WriteLine("PRIVMSG #" + nick + " :" + message);
                    }
                    pending.Clear();
                }

                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.StartsWith("PING"))
                    {
                        lock (writeLock)
                        {
                            output.WriteLine("PONG" + line.Substring(4));
                        }
                        continue;
                    }
                    string[] vote = ParseChatLine(line);
                    if (vote != null && sock == client)
                    {
                        received.Enqueue(vote);
                    }
                }
            }
            catch (Exception)
            {
            }
            client.Close();
        }

        /// <summary>
        /// ":nick!user@host PRIVMSG #channel :text" gives { nick, text }; other lines give null.
        /// </summary>
        private static string[] ParseChatLine(string line)
        {
            int command = line.IndexOf(" PRIVMSG ");
            if (!line.StartsWith(":") || command < 0)
            {
                return null;
            }
            int bang = line.IndexOf('!');
            int end = bang > 0 && bang < command ? bang : line.IndexOf(' ');
            int text = line.IndexOf(" :", command);
            if (text < 0)
            {
                return null;
            }
            return new[] { line.Substring(1, end - 1), line.Substring(text + 2).Trim() };
        }
    }
}
