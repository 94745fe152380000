// Stand-in for the Steam client API (Steamworks): a plain stand-in for the signed-in user, the
// running app, the DLC request and the overlay. One local user is signed in; the app has one fixed
// id; no DLC is owned; the overlay is not drawn, the page it would open is logged.
using UnityEngine;

namespace Steamworks
{
    public static class SteamUser
    {
        /// <summary>The local user's account number; the id is the public individual account's.</summary>
        internal const uint LocalAccount = 1;

        /// <summary>Universe public, individual account, desktop instance: the high bits of a user's Steam id.</summary>
        internal const ulong IndividualBase = 0x0110000100000000ul;

        public static CSteamID GetSteamID()
        {
            return new CSteamID(IndividualBase | LocalAccount);
        }
    }

    public static class SteamUtils
    {
        /// <summary>Steam's public development app id, which the stand-in client runs the game as.</summary>
        internal static readonly AppId_t RunningApp = new AppId_t(480);

        public static AppId_t GetAppID()
        {
            return RunningApp;
        }
    }

    public static class SteamApps
    {
        /// <summary>The user owns no DLC here, so nothing is installed; the request is logged.</summary>
        public static void InstallDLC(AppId_t nAppID)
        {
            Debug.Log("Steam: InstallDLC " + nAppID + " (not owned, nothing installed)");
        }
    }

    public static class SteamFriends
    {
        public static void ActivateGameOverlayToWebPage(string pchURL)
        {
            Debug.Log("Steam overlay would open " + pchURL);
        }
    }
}
