// Stand-in for the game's own web service of Twitch play: keeps the viewers of the stream (points,
// badge, colour, whether they have a character), the viewers' bribe money and the point coins, takes
// the game's requests (HTTP POST /<request> with a JSON object: UpdateTwitchSession,
// AddPointsToExistedUser, GeneratePointCoin, MakeBribe, SendMaxAvailableCharacterCountToNameIt,
// DecreaseNamedCharacterCount, Log) and pushes
// to the game, over GET /events (one JSON line a message: {"handler": ..., "data": ...}), the
// messages computed from them. A count of characters to name is that of the level now played: it
// starts the naming afresh, giving characters to the joined viewers up to the count. What the
// viewers do on the stream comes in as text commands (Command: standard input or a test), listed
// in README.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public class GameServer
    {
        public const int PointsForLivingCharacter = 10;
        public const int PointsForCoin = 50;
        public const int BribeRequired = 100;

        private class Viewer
        {
            public int Points;
            public int Badge = 1;
            public string Color;
            public bool HasCharacter;
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly object _lock = new object();
        private readonly Dictionary<string, Viewer> _viewers = new Dictionary<string, Viewer>();
        private readonly Dictionary<int, string> _coins = new Dictionary<int, string>();
        private readonly List<Stream> _streams = new List<Stream>();
        private readonly Random _random = new Random();
        private int _bribeCount;
        private int _maxCharacters;

        public GameServer(int port)
        {
            Port = port;
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public int Port { get; private set; }

        public void Start()
        {
            _listener.Start();
            Thread accept = new Thread(Accept);
            accept.IsBackground = true;
            accept.Start();
        }

        public void Stop()
        {
            lock (_lock)
            {
                foreach (Stream stream in _streams)
                {
                    stream.Close();
                }
                _streams.Clear();
            }
            _listener.Close();
        }

        /// <summary>
        /// A viewer's action on the stream: "join NAME", "say NAME TEXT", "move NAME TARGET",
        /// "follow|dance|kill|kick|killrandom NAME", "skin NAME SKIN", "badge NAME N",
        /// "bribe NAME AMOUNT", "coin NAME CODE". Returns what it did, or why not.
        /// </summary>
        public string Command(string line)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
            {
                return "usage: COMMAND NAME [ARGUMENT]";
            }
            string command = parts[0].ToLowerInvariant();
            string name = parts[1].ToLowerInvariant();
            string argument = parts.Length > 2 ? parts[2] : string.Empty;
            lock (_lock)
            {
                Viewer viewer;
                _viewers.TryGetValue(name, out viewer);
                if (command == "join")
                {
                    if (viewer == null)
                    {
                        viewer = new Viewer { Color = ColorOf(name) };
                        _viewers[name] = viewer;
                    }
                    if (!viewer.HasCharacter && _viewers.Values.Count(v => v.HasCharacter) < _maxCharacters)
                    {
                        GiveCharacter(name, viewer);
                    }
                    PushUserList();
                    return name + " joined";
                }
                if (viewer == null)
                {
                    return name + " has not joined";
                }
                switch (command)
                {
                    case "say":
                        Push("SayPhrase", Entry(new Dictionary<string, object> { { "user", name }, { "phrase", argument } }));
                        return name + " says " + argument;
                    case "move":
                        Push("MoveNpc", Entry(new Dictionary<string, object> { { "user", name }, { "target", argument } }));
                        return name + " moves to " + argument;
                    case "follow":
                    case "dance":
                    case "kill":
                    case "kick":
                    case "killrandom":
                        string handler = command == "follow" ? "Follow" : command == "dance" ? "Dance" :
                            command == "kill" ? "TryKill" : command == "kick" ? "TryKick" : "KillRandom";
                        Push(handler, Entry(new Dictionary<string, object> { { "user", name } }));
                        return name + " " + command;
                    case "skin":
                        Push("ChangeNpcSkin", Entry(new Dictionary<string, object> { { "user", name }, { "skin", argument } }));
                        return name + " skin " + argument;
                    case "badge":
                        int badge;
                        if (!int.TryParse(argument, out badge))
                        {
                            return "badge: a number";
                        }
                        viewer.Badge = badge;
                        PushUserList();
                        return name + " badge " + badge;
                    case "bribe":
                        int amount;
                        if (!int.TryParse(argument, out amount) || amount <= 0 || amount > viewer.Points)
                        {
                            return name + " has " + viewer.Points + " points";
                        }
                        viewer.Points -= amount;
                        _bribeCount += amount;
                        PushBribe();
                        PushUserList();
                        return name + " gives " + amount + " to the bribe";
                    case "coin":
                        KeyValuePair<int, string> coin = _coins.FirstOrDefault(c => c.Value == argument.ToUpperInvariant());
                        if (coin.Value == null)
                        {
                            return "no coin " + argument;
                        }
                        int id = coin.Key;
                        string code = coin.Value;
                        _coins.Remove(id);
                        viewer.Points += PointsForCoin;
                        Push("UpdatePointCoinListData", Entry(new Dictionary<string, object>
                            { { "id", id }, { "code", code }, { "new", 0 }, { "delete", 1 } }));
                        PushUserList();
                        return name + " takes coin " + code;
                }
            }
            return "unknown command " + command;
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = _listener.GetContext();
                    Thread serve = new Thread(() =>
                    {
                        try
                        {
                            Serve(context);
                        }
                        catch (Exception)
                        {
                            // The listener was stopped while the request came in.
                        }
                    });
                    serve.IsBackground = true;
                    serve.Start();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        private void Serve(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.Trim('/');
            if (context.Request.HttpMethod == "GET" && path == "events")
            {
                OpenEvents(context.Response);
                return;
            }
            Dictionary<string, JsonElement> fields;
            using (StreamReader reader = new StreamReader(context.Request.InputStream))
            {
                string body = reader.ReadToEnd();
                fields = body.Length > 0
                    ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(body)
                    : new Dictionary<string, JsonElement>();
            }
            context.Response.StatusCode = Request(path, fields) ? 200 : 404;
            context.Response.Close();
        }

        private void OpenEvents(HttpListenerResponse response)
        {
            response.SendChunked = true;
            response.ContentType = "application/x-ndjson";
            Stream stream = response.OutputStream;
            lock (_lock)
            {
                _streams.Add(stream);
                Push("HandleConnectionStatus", Entry(new Dictionary<string, object> { { "connectionStatus", "connected" } }));
                PushUserList();
                PushBribe();
            }
        }

        private bool Request(string request, Dictionary<string, JsonElement> fields)
        {
            lock (_lock)
            {
                Viewer viewer;
                switch (request)
                {
                    case "UpdateTwitchSession":
                        PushUserList();
                        PushBribe();
                        return true;
                    case "AddPointsToExistedUser":
                        if (_viewers.TryGetValue(Field(fields, "user"), out viewer))
                        {
                            viewer.Points += PointsForLivingCharacter;
                            PushUserList();
                        }
                        return true;
                    case "GeneratePointCoin":
                        int id = fields["id"].GetInt32();
                        string code = new string(Enumerable.Range(0, 4).Select(i => (char) ('A' + _random.Next(26))).ToArray());
                        _coins[id] = code;
                        Push("UpdatePointCoinListData", Entry(new Dictionary<string, object>
                            { { "id", id }, { "code", code }, { "new", 1 }, { "delete", 0 } }));
                        return true;
                    case "MakeBribe":
                        _bribeCount = Math.Max(0, _bribeCount - BribeRequired);
                        PushBribe();
                        return true;
                    case "SendMaxAvailableCharacterCountToNameIt":
                        _maxCharacters = fields["count"].GetInt32();
                        foreach (Viewer each in _viewers.Values)
                        {
                            each.HasCharacter = false;
                        }
                        foreach (KeyValuePair<string, Viewer> pair in _viewers.Take(_maxCharacters))
                        {
                            GiveCharacter(pair.Key, pair.Value);
                        }
                        return true;
                    case "DecreaseNamedCharacterCount":
                        if (_viewers.TryGetValue(Field(fields, "user"), out viewer))
                        {
                            viewer.HasCharacter = false;
                        }
                        return true;
                    case "Log":
                        Console.Error.WriteLine("error report: " + Field(fields, "log"));
                        return true;
                }
            }
            return false;
        }

        private static string Field(Dictionary<string, JsonElement> fields, string name)
        {
            JsonElement value;
            return fields.TryGetValue(name, out value) ? value.GetString() : string.Empty;
        }

        private void GiveCharacter(string name, Viewer viewer)
        {
            viewer.HasCharacter = true;
            Push("GiveChar", Entry(new Dictionary<string, object> { { "user", name } }));
        }

        private void PushUserList()
        {
            Dictionary<string, object> users = new Dictionary<string, object>();
            foreach (KeyValuePair<string, Viewer> pair in _viewers)
            {
                users[pair.Key] = new Dictionary<string, object>
                {
                    { "uid", pair.Key }, { "points", pair.Value.Points }, { "badge", pair.Value.Badge },
                    { "color", pair.Value.Color }
                };
            }
            Push("UpdateUserList", users);
        }

        private void PushBribe()
        {
            Push("UpdateBribeData", new Dictionary<string, object> { { "count", _bribeCount }, { "required", BribeRequired } });
        }

        /// <summary>The data of a message of one entry, keyed "0" as the game reads lists.</summary>
        private static Dictionary<string, object> Entry(Dictionary<string, object> entry)
        {
            return new Dictionary<string, object> { { "0", entry } };
        }

        /// <summary>Sends the message to every open event stream; called under the lock.</summary>
        private void Push(string handler, object data)
        {
            byte[] line = Encoding.UTF8.GetBytes(
                JsonSerializer.Serialize(new Dictionary<string, object> { { "handler", handler }, { "data", data } }) + "\n");
            foreach (Stream stream in _streams.ToList())
            {
                try
                {
                    stream.Write(line, 0, line.Length);
                    stream.Flush();
                }
                catch (Exception)
                {
                    _streams.Remove(stream);
                }
            }
        }

        /// <summary>A steady colour for a name, as "#RRGGBB".</summary>
        private static string ColorOf(string name)
        {
            int hash = 17;
            foreach (char c in name)
            {
                hash = hash * 31 + c;
            }
            return "#" + ((hash & 0x7FFFFF) | 0x404040).ToString("X6");
        }
    }
}
