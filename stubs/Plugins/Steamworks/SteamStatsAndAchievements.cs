// Stand-in for the Steam client API (Steamworks): a plain stand-in for the game's
// SteamStatsAndAchievements component; the game names only its list of game events, which its
// achievement controller gives to Steam's user stats.
using UnityEngine;

public class SteamStatsAndAchievements : MonoBehaviour
{
    public enum EClientGameState
    {
        PlayGame,
        CompleteGame,
        Kill,
        Die,
        Poison,
        UseTrap,
        HideBody,
        EscapeFromCop,
        KillWithoutAlarm,
        KillStuned,
        KillCallingCop,
        KillVegasThieves,
        KillWithHorse,
        Kill5PeopleInRow,
        Kill10PeopleInRow,
        Kill15PeopleInRow,
        Kill10PeopleWithCar,
        CompleteLevelIn3Min,
        CompleteLevelVanKiller,
        CompleteLevelWithFBI,
        CompleteLevelWithoutAlarm,
        PassLevelWithoutTraps,
        LoseLevelWith1Alive
    }
}
