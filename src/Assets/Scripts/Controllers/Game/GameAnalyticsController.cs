// The game's analytics events. The analytics service cannot be had here: its side is a plain
// stand-in that logs (Debug.Log) each event it would send, with its fields.
using Assets.Scripts.GAP;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    public static class GameAnalyticsController
    {
        public static void StartLevelEvent(int levelNum, NpcStatusData.PlayerTypeE playerType, int npcCount)
        {
            Send("start_level", "level=" + levelNum + " player=" + playerType + " npc=" + npcCount);
        }

        public static void WinLevelEvent(int levelNum, NpcStatusData.PlayerTypeE playerType, int time, int score, int npcCount)
        {
            Send("win_level", "level=" + levelNum + " player=" + playerType + " time=" + time + " score=" + score + " npc=" + npcCount);
        }

        public static void GameOverEvent(int levelNum, NpcStatusData.PlayerTypeE playerType, int time, int score, string reason, int killed, int npcCount)
        {
            // GameOverEvent logs its fields in a fixed order (level, player, time, score, reason,
            // killed, npc); a reason that contains spaces or "=" is logged as it is, with nothing
            // to mark where it ends.
            Send("game_over", "level=" + levelNum + " player=" + playerType + " time=" + time + " score=" + score +
                              " reason=" + reason + " killed=" + killed + " npc=" + npcCount);
        }

        public static void OpenCharacterEvent(NpcStatusData.PlayerTypeE playerType)
        {
            Send("open_character", "player=" + playerType);
        }

        public static void StartTutorialEvent()
        {
            Send("start_tutorial", string.Empty);
        }

        public static void PlayTutorialEvent(int step)
        {
            Send("play_tutorial", "step=" + step);
        }

        public static void PlayTutorialEvent(TutorialsE step)
        {
            // This overload logs the step's integer value, not its name, so both overloads write
            // the same "step=<number>" form.
            PlayTutorialEvent((int) step);
        }

        public static void CompleteTutorialEvent()
        {
            Send("complete_tutorial", string.Empty);
        }

        private static void Send(string name, string fields)
        {
            // An empty fields string leaves no space after the name: StartTutorialEvent logs
            // exactly "Analytics event start_tutorial", while StartLevelEvent(3, p, 40) logs
            // "Analytics event start_level level=3 player=<enum name> npc=40".
            Debug.Log("Analytics event " + name + (fields == string.Empty ? string.Empty : " " + fields));
        }
    }
}
