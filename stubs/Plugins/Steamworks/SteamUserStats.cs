// Stand-in for the Steam client API (Steamworks): a plain stand-in for SteamUserStats, the local
// user's stats. SetStat changes a stat on the client; StoreStats sends the changed stats to Steam,
// here the file SteamUserStatsStandIn.json under Application.persistentDataPath (one member a
// stat: its name and value), which GetStat reads. No app's stat list is here: any name is a stat,
// and what the stats unlock is Steam's side, not kept.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace Steamworks
{
    public static class SteamUserStats
    {
        /// <summary>Stats set on the client and not stored yet.</summary>
        private static readonly Dictionary<string, int> Changed = new Dictionary<string, int>();

        private static string StoredFile
        {
            get { return Path.Combine(Application.persistentDataPath, "SteamUserStatsStandIn.json"); }
        }

        private static Dictionary<string, int> Stored()
        {
            return File.Exists(StoredFile)
                ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(StoredFile))
                : new Dictionary<string, int>();
        }

        public static bool GetStat(string pchName, out int pData)
        {
            if (!Changed.TryGetValue(pchName, out pData))
            {
                Stored().TryGetValue(pchName, out pData);
            }
            return true;
        }

        public static bool SetStat(string pchName, int nData)
        {
            Changed[pchName] = nData;
            return true;
        }

        public static bool StoreStats()
        {
            Dictionary<string, int> stats = Stored();
            foreach (var pair in Changed)
            {
                stats[pair.Key] = pair.Value;
            }
            Changed.Clear();
            File.WriteAllText(StoredFile, JsonSerializer.Serialize(stats, new JsonSerializerOptions { WriteIndented = true }));
            return true;
        }
    }
}
