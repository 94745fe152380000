using System;
using System.Collections.Concurrent;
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
    /// GAME_SERVER_URL. The level runs from the game's start with Twitch on in the options.
    /// </summary>
    public class TwitchTests : EngineTest, IDisposable
    {
        private const string Channel = "streamer";

        private Chat _chat;
        private WebService _server;
        private TcpClient _watcher;
        private readonly ConcurrentQueue<string> _seenInChat = new ConcurrentQueue<string>();

        [Fact]
        public void ChatVotesPickTheWinningAction()
        {
            StartLevel();
            GameObject panel = VotePanel();
            TwitchInteractionController twitch = TwitchInteractionController.Instance;
            // Said before the chat's connection was up, it went out once it was.
            Assert.True(Wait(() => _seenInChat.Any(line => line.EndsWith(":NEW EVENT, VOTE NOW!"))));
            // Level 1 holds no konga, hot floor or room fire: the vote does not offer them.
            string[] offered = TriggerController.Instance.GetTriggerListenerListAvailableForTwitch().Select(e => e.GetName()).ToArray();
            Assert.Contains("RunSWAT", offered);
            Assert.DoesNotContain("RunKonga", offered);
            Assert.DoesNotContain("RunHotFloor", offered);
            Assert.DoesNotContain("RunRoomFire", offered);

            // A viewer's second vote and a number that is not offered are not counted.
            _chat.Say("alice", "2");
            _chat.Say("bob", "2");
            _chat.Say("bob", "3");
            _chat.Say("dave", "7");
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
            Assert.True(Wait(() => _seenInChat.Any(line => line.EndsWith(":EVENT ACTIVATED! " + winner))));
            Assert.DoesNotContain(winner, TriggerController.Instance.GetTriggerListenerListAvailableForTwitch().Select(e => e.GetName()));
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void ViewerPushedByTheServerReachesTheUsersList()
        {
            StartLevel();
            GameObject users = UsersPanel();

            _server.Command("join alice");
            Assert.True(Wait(() => Text(users, "Points/User0/Username") == "alice"));
            Assert.True(users.transform.Find("Points/User0").gameObject.activeSelf);
            Assert.False(users.transform.Find("Points/User1").gameObject.activeSelf);
            Assert.Equal("CONNECTED", Text(users, "TwitchLogoBackground/ServerStatus"));
            // The level's count of characters to name reaches the server once the connection is
            // open, in a request of its own that may come after the join: the server then names
            // the viewer already joined, and its name comes over a guest.
            Assert.True(Wait(() => GameObject.Find("Guest(Clone)0/Face/TwitchUsernameOnNpc(Clone)/Message")?.GetComponent<tk2dTextMesh>().text == "ALICE"));

            // RESTART from the pause: the new level's count names the joined viewer again, with no new join.
            Press(KeyCode.Escape, KeyCode.S, KeyCode.Return);
            LoadRequestedScene("MainMenu");
            Assert.True(Wait(() => GameObject.FindObjectsOfType<tk2dTextMesh>()
                .Any(text => text.name == "Message" && text.transform.parent.name == "TwitchUsernameOnNpc(Clone)" && text.text == "ALICE")));
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void PointCoinsDroppedApartAllComeUpWithTheirCodes()
        {
            StartLevel();
            UsersPanel();

            // As a kill drops a coin over each victim (GameController.NotifyKillNpc): three victims 100 apart.
            for (int i = 0; i < 3; i++)
            {
                GameController.Instance.twitchPointCoinController.AddPointCoin(RunningLevel.At(100 * i, 0));
            }

            // Each coin shows once the server has given it its code.
            Assert.True(Wait(() => GameObject.FindObjectsOfType<tk2dTextMesh>()
                .Count(text => text.transform.parent.name == "TSPointCoin(Clone)" && text.text.Length == 4) == 3));
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void LostConnectionsAreShown()
        {
            StartLevel();
            GameObject panel = VotePanel();
            GameObject users = UsersPanel();

            _chat.Stop();
            _server.Stop();
            Assert.True(Wait(() => !TwitchIRC.sock.Connected && Text(users, "TwitchLogoBackground/ServerStatus") == "DISCONNECTED"));
            Assert.False(ServerInteractionController.IsConnected());
            // The chat's connection is checked every 300 frames; the vote panel then tells it.
            Assert.True(PlayerLoop.RunUntil(() => Text(panel, "Clip/Info") == "TWITCH CHAT DISCONNECTED", 1000));
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void TwitchConfigStepsTheTwitchOptionsIntoTheFile()
        {
            LoadMainMenu(AppLoaderMainMenu.AppLoaderAction.OpenTitleMenu);
            PlayerLoop.Run(5);
            // OPTIONS, third on the title menu; TWITCH CONFIG, fifth on the options.
            Press(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
            Press(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);

            // Twitch: on; then the vote, a step up from three minutes.
            Press(KeyCode.Return, KeyCode.RightArrow);
            Press(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return, KeyCode.RightArrow);
            string file = File.ReadAllText(Path.Combine(Application.persistentDataPath, "gameOptions.xml"));
            Assert.Contains("<TwitchEnable>true</TwitchEnable>", file);
            Assert.Contains("<TwitchVoteDuration>240</TwitchVoteDuration>", file);
            Assert.Contains("<TwitchChatEnable>false</TwitchChatEnable>", file);

            // Back leaves the picker, then the popup for the options.
            Press(KeyCode.Escape, KeyCode.Escape);
            Assert.False(Gui.TitleScrn.twitchConfigPopup.IsShow());
            Assert.Same(Gui.TitleScrn.optionsMenu, MenuInputManager.Instance.menu);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        void IDisposable.Dispose()
        {
            if (_watcher != null)
            {
                _watcher.Close();
            }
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
        }

        /// <summary>
        /// Both servers and a chat user watching the channel; Twitch on in the options file
        /// (channel, token, chat messages, expanded mode, 10 second votes); then level 1 as the
        /// game starts it.
        /// </summary>
        private void StartLevel()
        {
            _chat = new Chat(0);
            _chat.Start();
            Environment.SetEnvironmentVariable("TWITCH_IRC_HOST", "127.0.0.1");
            Environment.SetEnvironmentVariable("TWITCH_IRC_PORT", _chat.Port.ToString());
            _server = new WebService(FreePort());
            _server.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + _server.Port + "/");
            Watch();
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "gameOptions.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><GameOptionsData><TwitchEnable>true</TwitchEnable>" +
                "<TwitchChatEnable>true</TwitchChatEnable><TwitchExpandedMode>true</TwitchExpandedMode>" +
                "<TwitchVoteDuration>10</TwitchVoteDuration><TwitchChannel>" + Channel + "</TwitchChannel>" +
                "<TwitchOauth>token</TwitchOauth></GameOptionsData>");
            RunningLevel.Start();
        }

        /// <summary>Another chat user in the channel, whose received lines are kept.</summary>
        private void Watch()
        {
            _watcher = new TcpClient("127.0.0.1", _chat.Port);
            StreamReader reader = new StreamReader(_watcher.GetStream());
            StreamWriter writer = new StreamWriter(_watcher.GetStream()) { NewLine = "\r\n", AutoFlush = true };
            writer.WriteLine("NICK watcher");
            writer.WriteLine("JOIN #" + Channel);
            new Thread(() =>
            {
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        _seenInChat.Enqueue(line);
                    }
                }
                catch (Exception)
                {
                    // The watcher was closed (IOException, or ObjectDisposedException once its stream is gone).
                }
            }) { IsBackground = true }.Start();
            Assert.True(Wait(() => _chat.Members("#" + Channel).Contains("watcher")));
        }

        /// <summary>The level's vote panel once the game is in the channel and a round is open.</summary>
        private GameObject VotePanel()
        {
            Assert.True(Wait(() => _chat.Members("#" + Channel).Contains(Channel) &&
                                   TwitchInteractionController.Instance.currentState ==
                                   TwitchInteractionController.TwitchInteractionStateE.newRound));
            return GameObject.Find("AssetRoot/Gui/TwitchInteractionPanel");
        }

        /// <summary>The viewers' screen's users panel, once the game is connected to its server.</summary>
        private GameObject UsersPanel()
        {
            Assert.True(Gui.TwitchUsersScrn.IsShow());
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
