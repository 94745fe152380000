/*
 * Only one server stream is current at a time: it is named by the CancellationTokenSource held in
 * _connection. Connect starts a background Read with a fresh source. Read puts each decoded line
 * on a shared concurrent queue, tagged with that source. The Dispatcher component empties the
 * queue every frame on the main thread, so handlers never run on the reading thread. Messages
 * whose source is no longer _connection are dropped, so a stream that was closed or replaced
 * cannot reach the handlers while its thread winds down.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using App.Data;
using App.Server;
using UnityEngine;

/// <summary>
/// The game's connection to its server. Connect opens the server's message stream
/// (GET GAME_SERVER_URL + "events?session=channel"): one JSON object a line, {"handler": name,
/// "data": ...}, read on a background thread and handed on the main thread to the AppData handler
/// of that name, the data decoded as AppData reads it (objects as Dictionary&lt;string, object&gt;,
/// whole numbers as long). The server tells that the session is open with a connectionStatus
/// message; a stream that cannot be opened is error 0 (disconnect), one that ends is error 1
/// (reconnect), both handed to AppData.HandleErrors.
/// </summary>
public static class ServerInteractionController
{
    public enum ServerConnectionActionE
    {
        Connect,
        Disconect,
        Reconnect,
        Update
    }

    public enum ServerConnectionStateE
    {
        Connected,
        Disconected
    }

    private const int ErrorCannotConnect = 0;
    private const int ErrorConnectionLost = 1;

    /// <summary>
    /// Dispatch looks handlers up by the message's "handler" name, and a name not listed here is
    /// only logged. UpdateBribeData goes through a local wrapper so the users screen's bribe info
    /// is refreshed as well.
    /// </summary>
    private static readonly Dictionary<string, Action<object>> Handlers = new Dictionary<string, Action<object>>
    {
        { "UpdateUserList", AppData.UpdateUserList },
        { "GiveChar", AppData.GiveChar },
        { "SayPhrase", AppData.SayPhrase },
        { "MoveNpc", AppData.MoveNpc },
        { "Follow", AppData.Follow },
        { "Dance", AppData.Dance },
        { "TryKill", AppData.TryKill },
        { "TryKick", AppData.TryKick },
        { "KillRandom", AppData.KillRandom },
        { "UpdateBribeData", UpdateBribeData },
        { "HandleConnectionStatus", AppData.HandleConnectionStatus },
        { "UpdatePointCoinListData", AppData.UpdatePointCoinListData },
        { "ChangeNpcSkin", AppData.ChangeNpcSkin },
        { "HandleErrors", AppData.HandleErrors }
    };

    /// <summary>
    /// Connection holds the source of the stream that read the message, and Dispatch compares it by
    /// reference with _connection.
    /// </summary>
    private class Message
    {
        public CancellationTokenSource Connection;
        public string Handler;
        public object Data;
    }

    /// <summary>
    /// The timeout is infinite, so the client never gives up on the events request by time. Only
    /// cancelling the connection's token, the server ending the stream or an error stops it.
    /// </summary>
    private static readonly HttpClient Client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
    private static readonly ConcurrentQueue<Message> Messages = new ConcurrentQueue<Message>();
    /// <summary>
    /// This file changes it only through ChangeConnectionState, and only ever to Disconected; it
    /// starts as Disconected.
    /// </summary>
    private static ServerConnectionStateE _state = ServerConnectionStateE.Disconected;
    /// <summary>
    /// Null while no stream is wanted. Connect does nothing while it is set, which is why Reconnect
    /// disconnects first.
    /// </summary>
    private static CancellationTokenSource _connection;
    private static GameObject _dispatcher;

    /// <summary>Hands the received messages to their handlers, once a frame.</summary>
    public class Dispatcher : MonoBehaviour
    {
        public void Update()
        {
            Dispatch();
        }
    }

    /// <summary>Sets up the object that hands messages on; kept across scenes.</summary>
    public static void Init()
    {
        // Unity's null check is also true for a destroyed object, so a dispatcher that was
        // destroyed is made again, while repeated calls otherwise add nothing.
        if (_dispatcher == null)
        {
            _dispatcher = new GameObject("ServerInteractionController");
            _dispatcher.AddComponent<Dispatcher>();
            UnityEngine.Object.DontDestroyOnLoad(_dispatcher);
        }
    }

    public static bool IsConnected()
    {
        return _state == ServerConnectionStateE.Connected;
    }

    /// <summary>Drops the messages not yet handed on: they were meant for the level that ended.</summary>
    public static void Reset()
    {
        Message message;
        // Empties the queue without handing anything on. Lines a still-running Read adds
        // afterwards are filtered later by Dispatch through their connection.
        while (Messages.TryDequeue(out message))
        {
        }
    }

    public static void ChangeConnectionAction(ServerConnectionActionE action)
    {
        switch (action)
        {
            case ServerConnectionActionE.Connect:
                Connect();
                break;
            case ServerConnectionActionE.Disconect:
                Disconnect();
                break;
            case ServerConnectionActionE.Reconnect:
                // Disconnect clears _connection so that Connect can start again. The new stream
                // gets a new source, so anything the old stream still queues is dropped.
                Disconnect();
                Connect();
                break;
            case ServerConnectionActionE.Update:
                ServerRequest.UpdateTwitchSession();
                break;
        }
    }

    public static void ChangeConnectionState(ServerConnectionStateE state)
    {
        _state = state;
        App.View.Gui.TwitchUsersScrn.UpdateServerStatus();
        Assets.Scripts.Controllers.Npc.NpcController.SendKeptCharacterCountToNameIt();
    }

    private static void Connect()
    {
        if (_connection != null)
        {
            return;
        }
        Init();
        // Read is given this local source rather than the field, so its messages keep naming their
        // own stream after _connection is replaced or cleared.
        CancellationTokenSource connection = new CancellationTokenSource();
        _connection = connection;
        string url = ServerRequest.Url + "events?session=" + Uri.EscapeDataString(ServerRequest.Session);
        Task.Run(() => Read(connection, url));
    }

    private static void Disconnect()
    {
        // After Cancel, Read sees IsCancellationRequested and queues no error, so a disconnect
        // asked for here never reaches HandleErrors.
        if (_connection != null)
        {
            _connection.Cancel();
            _connection = null;
        }
        Reset();
        // The state change, and the screen and NPC updates it brings, happens only when the state
        // actually changes, so disconnecting twice is quiet.
        if (_state != ServerConnectionStateE.Disconected)
        {
            ChangeConnectionState(ServerConnectionStateE.Disconected);
        }
    }

    private static async Task Read(CancellationTokenSource connection, string url)
    {
        // Chooses the error code at the end. A refused connection or a failing status leaves it
        // false and gives 0; a stream that opened and then ended or failed gives 1.
        bool opened = false;
        try
        {
            using (HttpResponseMessage response =
                   await Client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, connection.Token))
            {
                // A non-success status throws here, before opened is set, so it is reported as
                // error 0.
                response.EnsureSuccessStatusCode();
                opened = true;
                using (StreamReader reader = new StreamReader(await response.Content.ReadAsStreamAsync(connection.Token)))
                {
                    string line;
                    // ReadLineAsync gives null when the server closes the stream, which ends the
                    // loop normally and leads to error 1 unless the connection was cancelled.
                    while ((line = await reader.ReadLineAsync(connection.Token)) != null)
                    {
                        if (line.Length == 0)
                        {
                            continue;
                        }
                        // A line that is not JSON, or that has no "handler" or "data", throws. The
                        // catch below then ends the whole stream, which is reported as error 1.
                        using (JsonDocument document = JsonDocument.Parse(line))
                        {
                            JsonElement root = document.RootElement;
                            Messages.Enqueue(new Message
                            {
                                Connection = connection,
                                Handler = root.GetProperty("handler").GetString(),
                                Data = Decode(root.GetProperty("data"))
                            });
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        // The error message carries this connection's source, so after a reconnect it is dropped
        // like any other stale message. Its code sits under the key "0".
        if (!connection.IsCancellationRequested)
        {
            Messages.Enqueue(new Message
            {
                Connection = connection,
                Handler = "HandleErrors",
                Data = new Dictionary<string, object> { { "0", opened ? ErrorConnectionLost : ErrorCannotConnect } }
            });
        }
    }

    private static void Dispatch()
    {
        Message message;
        while (Messages.TryDequeue(out message))
        {
            // Messages from a stream other than the current one are skipped. This includes all of
            // them while _connection is null.
            if (message.Connection != _connection)
            {
                continue;
            }
            Action<object> handler;
            if (Handlers.TryGetValue(message.Handler, out handler))
            {
                // Handlers run on the main thread inside Update, in the order the lines were read.
                handler(message.Data);
            }
            else
            {
                Debug.Log("ServerInteractionController: no handler " + message.Handler);
            }
        }
    }

    private static void UpdateBribeData(object data)
    {
        AppData.UpdateBribeData(data);
        App.View.Gui.TwitchUsersScrn.UpdateBribeInfo();
    }

    private static object Decode(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                // When a key repeats in one object, the later value overwrites the earlier one.
                Dictionary<string, object> fields = new Dictionary<string, object>();
                foreach (JsonProperty property in element.EnumerateObject())
                {
                    fields[property.Name] = Decode(property.Value);
                }
                return fields;
            case JsonValueKind.Array:
                List<object> items = new List<object>();
                foreach (JsonElement item in element.EnumerateArray())
                {
                    items.Add(Decode(item));
                }
                return items;
            case JsonValueKind.Number:
                long whole;
                // Whole numbers that fit in a long come back as long. For example, 42 gives 42L,
                // while 2.5, 3.0 and 1e20 all fail TryGetInt64 and give doubles.
                if (element.TryGetInt64(out whole))
                {
                    return whole;
                }
                return element.GetDouble();
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                // JSON null, and any other kind not listed, decodes to null.
                return null;
        }
    }
}
