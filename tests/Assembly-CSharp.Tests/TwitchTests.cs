using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using App.View;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.TriggerController;
using Assets.Scripts.Controllers.Game.Twitch;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.AlignManager;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.View.Interface;
using UnityEngine;
using Xunit;
using Chat = ChatServer.ChatServer;
using WebService = GameServer.GameServer;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// Twitch play against the stand-in servers, each started here in-process on a free port of
    /// 127.0.0.1 and stopped at the end; the game finds them through TWITCH_IRC_HOST/PORT and
    /// GAME_SERVER_URL.
    /// </summary>
    public class TwitchTests : EngineTest, IDisposable
    {
        private const string Channel = "streamer";

        private Chat _chat;
        private WebService _server;

        [Fact]
        public void ChatVotesPickTheWinningAction()
        {
            StartChat();
            GameObject panel = StartVotePanel();
            TwitchInteractionController twitch = TwitchInteractionController.Instance;

            _chat.Say("alice", "2");
            _chat.Say("bob", "2");
            _chat.Say("bob", "3");
            _chat.Say("carol", "1");
            Assert.True(Wait(() => Text(panel, "Clip/Action0/Votes") == "33%"));
            Assert.Equal("66%", Text(panel, "Clip/Action1/Votes"));
            Assert.Equal("0%", Text(panel, "Clip/Action2/Votes"));

            string winner = Text(panel, "Clip/Action1/Title").Substring("2. ".Length);
            Assert.True(PlayerLoop.RunUntil(
                () => twitch.currentState == TwitchInteractionController.TwitchInteractionStateE.playResults, 700));
            Assert.True(panel.transform.Find("Clip/Action1/ActiveBg").gameObject.activeSelf);
            Assert.False(panel.transform.Find("Clip/Action0/ActiveBg").gameObject.activeSelf);
            Assert.Equal(TwitchInteractionPanel.TWITCH_INFO_ACTIVATED, Text(panel, "Clip/Info"));
            Assert.DoesNotContain(winner, TriggerController.Instance.GetTriggerListenerListAvailableForTwitch().Select(e => e.GetName()));
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void ViewerPushedByTheServerReachesTheUsersList()
        {
            StartServer();
            GameObject users = StartUsersScreen();

            _server.Command("join alice");
            Assert.True(Wait(() => Text(users, "Points/User0/Username") == "alice"));
            Assert.True(users.transform.Find("Points/User0").gameObject.activeSelf);
            Assert.False(users.transform.Find("Points/User1").gameObject.activeSelf);
            Assert.Equal("CONNECTED", Text(users, "TwitchLogoBackground/ServerStatus"));
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void LostConnectionsAreShown()
        {
            StartChat();
            StartServer();
            GameObject panel = StartVotePanel();
            GameObject users = StartUsersScreen();

            _chat.Stop();
            _server.Stop();
            Assert.True(Wait(() => !TwitchIRC.sock.Connected && Text(users, "TwitchLogoBackground/ServerStatus") == "DISCONNECTED"));
            Assert.False(ServerInteractionController.IsConnected());
            // The chat's connection is checked every 300 frames; the vote panel then tells it.
            Assert.True(PlayerLoop.RunUntil(() => Text(panel, "Clip/Info") == "TWITCH CHAT DISCONNECTED", 1000));
            Assert.Empty(PlayerLoop.Exceptions);
        }

        void IDisposable.Dispose()
        {
            if (_server != null)
            {
                ServerInteractionController.ChangeConnectionAction(ServerInteractionController.ServerConnectionActionE.Disconect);
                _server.Stop();
            }
            if (_chat != null)
            {
                TwitchInteractionController.Instance.Destruct();
                _chat.Stop();
            }
            TriggerController.Clear();
            Dispose();
            GameOptionsController.Instance.LoadGameOptions();
        }

        /// <summary>
        /// Twitch on in the options file (channel, token, chat messages, expanded mode, 10 second
        /// votes), and the scene's entry object with the game's object and frame managers, as
        /// AppLoader makes them.
        /// </summary>
        private void StartLevelCore()
        {
            if (GameObject.Find("EnterPoint") != null)
            {
                return;
            }
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "gameOptions.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><GameOptionsData><TwitchEnable>true</TwitchEnable>" +
                "<TwitchChatEnable>true</TwitchChatEnable><TwitchExpandedMode>true</TwitchExpandedMode>" +
                "<TwitchVoteDuration>10</TwitchVoteDuration><TwitchChannel>" + Channel + "</TwitchChannel>" +
                "<TwitchOauth>token</TwitchOauth></GameOptionsData>");
            GameOptionsController.Instance.LoadGameOptions();
            new GameObject("EnterPoint");
            GOManager.Init();
            FrameCreator.Init();
            NpcController.Init();
        }

        private void StartChat()
        {
            _chat = new Chat(0);
            _chat.Start();
            Environment.SetEnvironmentVariable("TWITCH_IRC_HOST", "127.0.0.1");
            Environment.SetEnvironmentVariable("TWITCH_IRC_PORT", _chat.Port.ToString());
        }

        private void StartServer()
        {
            _server = new WebService(FreePort());
            _server.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + _server.Port + "/");
        }

        /// <summary>
        /// The Twitch part of a level's start (GameController.Init): the vote's listeners, the
        /// chat client, the vote controller; returns the vote panel once a round is open in chat.
        /// </summary>
        private GameObject StartVotePanel()
        {
            StartLevelCore();
            // The level's vote options are its content: here three actions that drive a vehicle in.
            foreach (var action in new[] { TriggerActions.TrigerActionType.RunSWAT, TriggerActions.TrigerActionType.RunPestControl, TriggerActions.TrigerActionType.RunPizzaMan })
            {
                TriggerController.Instance.CreateTriggerListener(action.ToString(), TriggerController.TwitchTriggerType, action.ToString(), 1, action, 0);
            }
            GameObject gui = new GameObject("Gui");
            // The panel is scene content under the level's Gui: its view is placed there by name.
            GameObject panel = GOManager.LoadFromResources("Gui/GuiContainer/TwitchInteractionPanel", gui);
            panel.name = "TwitchInteractionPanel";
            GameController.Instance.GuiContainer = gui;
            GameController.Instance.twitchIRC = new GameObject("TwitchController").AddComponent<TwitchIRC>();
            GameController.Instance.twitchIRC.Init();
            TwitchInteractionController.Instance.Init();
            Assert.True(Wait(() => _chat.Members("#" + Channel).Contains(Channel) &&
                                   TwitchInteractionController.Instance.currentState ==
                                   TwitchInteractionController.TwitchInteractionStateE.newRound));
            return panel;
        }

        /// <summary>
        /// The viewers' screen shown over the level's cameras and connected to the game's server,
        /// as GameController.Init does in expanded mode; returns its users panel.
        /// </summary>
        private GameObject StartUsersScreen()
        {
            StartLevelCore();
            new GameObject("tk2dCamera").AddComponent<tk2dCamera>().gameObject.AddComponent<Aligner>();
            new GameObject("tk2dGuiCamera").AddComponent<tk2dCamera>();
            if (GameObject.Find("TwitchInteractionPanel") == null)
            {
                new GameObject("TwitchInteractionPanel");
            }
            new GameObject("LowerBorder");
            new GameObject("UpperBorder");
            GameObject mapper = new GameObject("KeyboardMapper");
            mapper.tag = "KeyboardMapper";
            mapper.AddComponent<KeyboardInputMapper>();
            Gui.Init();
            Gui.InitMainScreens();
            Gui.TwitchUsersScrn.Show();
            ServerInteractionController.ChangeConnectionAction(ServerInteractionController.ServerConnectionActionE.Connect);
            Assert.True(Wait(ServerInteractionController.IsConnected));
            return GameObject.Find("Gui/TwitchUsersScreen/Camera/TwitchPanel/UsersPanel");
        }

        /// <summary>Runs frames until the condition holds or 5 seconds pass, giving the network time.</summary>
        private static bool Wait(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(5))
                {
                    return false;
                }
                PlayerLoop.Step();
                Thread.Sleep(2);
            }
            return true;
        }

        private static string Text(GameObject root, string path)
        {
            return root.transform.Find(path).GetComponent<UILabel>().text;
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
