// Stand-in for the Steam client API (Steamworks): a plain stand-in for the game's SteamManager
// component, which keeps the client up and pumps its callbacks each frame. The stand-in client is
// always up; the callback dispatcher adds this component, kept across scenes, on first use.
using Steamworks;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    /// <summary>Whether the Steam client is up: the stand-in client always is.</summary>
    public static bool Initialized
    {
        get { return true; }
    }

    private void Update()
    {
        CallbackDispatcher.RunCallbacks();
    }
}
