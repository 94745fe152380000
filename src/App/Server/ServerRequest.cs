using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using Assets.Scripts.Controllers.Engine;
using UnityEngine;

namespace App.Server
{
    /// <summary>
    /// The game's requests to its server, each an HTTP POST of a JSON object to
    /// GAME_SERVER_URL + the request's name, with the streamer's channel as "session". They are
    /// sent without waiting: the server answers through the messages that it pushes to
    /// ServerInteractionController.
    /// </summary>
    public static class ServerRequest
    {
        private const string DefaultUrl = "http://localhost:5180/";

        private static readonly HttpClient Client = new HttpClient();

        /// <summary>The server's address, ending in "/".</summary>
        internal static string Url
        {
            get
            {
                string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
                if (string.IsNullOrEmpty(url))
                {
                    url = DefaultUrl;
                }
                return url.EndsWith("/") ? url : url + "/";
            }
        }

        /// <summary>The streamer's channel, without '#' and in lower case: the session here, the chat's channel in TwitchIRC.</summary>
        internal static string Session
        {
            get { return GameOptionsController.Instance.GetTwitchChannel().Trim().TrimStart('#').ToLowerInvariant(); }
        }

        /// <summary>Asks for the session's viewers and bribe money again.</summary>
        public static void UpdateTwitchSession()
        {
            Send("UpdateTwitchSession", new Dictionary<string, object>());
        }

        /// <summary>The viewer's character is still alive: the viewer earns points.</summary>
        public static void AddPointsToExistedUser(string user)
        {
            Send("AddPointsToExistedUser", new Dictionary<string, object> { { "user", user } });
        }

        /// <summary>A point coin with this id was placed; the server gives it the code to type.</summary>
        public static void GeneratePointCoin(int id)
        {
            Send("GeneratePointCoin", new Dictionary<string, object> { { "id", id } });
        }

        /// <summary>The viewers' bribe money paid the police off.</summary>
        public static void MakeBribe()
        {
            Send("MakeBribe", new Dictionary<string, object>());
        }

        /// <summary>The viewer's character died; the viewer may name another.</summary>
        public static void DecreaseNamedCharacterCount(string user)
        {
            Send("DecreaseNamedCharacterCount", new Dictionary<string, object> { { "user", user } });
        }

        /// <summary>The number of characters on the level that the viewers may name.</summary>
        public static void SendMaxAvailableCharacterCountToNameIt(int count)
        {
            Send("SendMaxAvailableCharacterCountToNameIt", new Dictionary<string, object> { { "count", count } });
        }

        private static void Send(string request, Dictionary<string, object> fields)
        {
            fields["session"] = Session;
            Post(request, fields).ContinueWith(t =>
            {
                if (t.Exception != null)
                {
                    Debug.Log("ServerRequest " + request + " failed: " + t.Exception.GetBaseException().Message);
                }
            });
        }

        internal static System.Threading.Tasks.Task Post(string request, Dictionary<string, object> fields)
        {
            var content = new StringContent(JsonSerializer.Serialize(fields), Encoding.UTF8, "application/json");
            return Client.PostAsync(Url + request, content).ContinueWith(t => t.Result.EnsureSuccessStatusCode());
        }
    }
}
