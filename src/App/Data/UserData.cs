/*
 * Turns loosely typed payloads (dictionaries of string to object, mostly nesting one dictionary
 * per entry) into game actions and shared static state. Most handlers walk each value of the outer
 * dictionary, skip values that are not nested dictionaries, read named fields, and pass them on to
 * the NPC, phrase, point-coin or connection controllers. UpdateUserList rebuilds the shared
 * UserList. SayPhrase then searches that list for a viewer's colour and badge, so a phrase carries
 * them only after a user update has listed that name. UpdateBribeData stores two counters in
 * static fields. The To* helpers unbox payload values, and only ToInt tolerates an unexpected
 * type.
 */
using System.Collections.Generic;

namespace App.Data {

    public static class AppData {

        /// <summary>
        /// UpdateUserList replaces this list instead of clearing it. A reference taken earlier
        /// keeps pointing at the old list.
        /// </summary>
        public static List<FriendData> UserList = new List<FriendData> ();

        /// <summary>
        /// Written only by UpdateBribeData. Both counters stay 0 until the first bribe payload
        /// arrives.
        /// </summary>
        public static int bribeCount;
        public static int bribeRequired;

        /// <summary>
        /// Each call drops the previous list first, so a payload that is not a dictionary leaves
        /// UserList empty. A missing key throws KeyNotFoundException, and a non-string uid or color
        /// throws InvalidCastException. Either exception ends the loop and skips the refresh.
        /// Example: {"a": {"uid": "x", "points": 5L, "badge": 2L, "color": "red"}} yields one entry
        /// with Points 5 and Badge 2.
        /// </summary>
        public static void UpdateUserList (object obj) {
            UserList = new List<FriendData> ();
            if (obj is Dictionary<string, object>) {
                var rawData = obj as Dictionary<string, object>;
                foreach (KeyValuePair<string, object> pair in rawData) {
                    var data = new FriendData ();
                    var rawPair = pair.Value as Dictionary<string, object>;
                    if (rawPair != null) {
                        data.Uid = ToString (rawPair["uid"]);
                        data.Points = ToInt (rawPair["points"]);
                        data.Badge = ToInt (rawPair["badge"]);
                        data.Color = ToString (rawPair["color"]);
                        UserList.Add (data);
                    }
                }
            }

            // Runs even when the payload was not a dictionary, so the screen then shows the
            // emptied list.
            App.View.Gui.TwitchUsersScrn.RefreshActiveUsers ();
        }

        /// <summary>
        /// Passes each nested entry's "user" value to NpcController.GiveName, in the dictionary's
        /// enumeration order. An entry without "user" throws and stops the entries after it.
        /// </summary>
        public static void GiveChar (object obj) {
            UnityEngine.Debug.Log ("Give Char " + obj);
            if (obj is Dictionary<string, object>) {
                var rawData = obj as Dictionary<string, object>;

                foreach (KeyValuePair<string, object> pair in rawData) {
                    var rawPair = pair.Value as Dictionary<string, object>;
                    if (rawPair != null) {
                        var name = rawPair["user"].ToString ();
                        UnityEngine.Debug.Log ("GiveChar name=" + name);
                        Assets.Scripts.Controllers.Npc.NpcController.GiveName (name);
                    }
                }
            }

        }

        /// <summary>
        /// Each nested entry needs both "user" and "phrase". The name is compared with Uid exactly,
        /// so case differences miss the match.
        /// </summary>
        public static void SayPhrase (object obj) {
            UnityEngine.Debug.Log ("SayPhrase " + obj);
            if (obj is Dictionary<string, object>) {
                var rawData = obj as Dictionary<string, object>;

                foreach (KeyValuePair<string, object> pair in rawData) {
                    var rawPair = pair.Value as Dictionary<string, object>;
                    if (rawPair != null) {
                        var name = rawPair["user"].ToString ();
                        var phrase = rawPair["phrase"].ToString ();
                        // A name the last user update did not include gets the default colour and
                        // badge; one lookup gives skin and badge from the same viewer.
                        var friend = UserList.Find (p => p.Uid == name) ?? new FriendData ();
                        // With no match, skin is the empty string and badge is 0, from
                        // FriendData's field defaults.
                        var skin = friend.Color;
                        var badge = friend.Badge;
                        Assets.Scripts.Controllers.Game.GameController.GetTwitchPhraseController ().AddPhrase (name, phrase, skin, badge);
                    }
                }
            }

        }

        /// <summary>
        /// Passes each entry's "user" and "target" strings to NpcController.MoveNpcTwitch. Both
        /// keys are required.
        /// </summary>
        public static void MoveNpc (object obj) {
            UnityEngine.Debug.Log ("SayPhrase " + obj);
            if (obj is Dictionary<string, object>) {
                var rawData = obj as Dictionary<string, object>;

                foreach (KeyValuePair<string, object> pair in rawData) {
                    var rawPair = pair.Value as Dictionary<string, object>;
                    if (rawPair != null) {
                        var name = rawPair["user"].ToString ();
                        var target = rawPair["target"].ToString ();
                        Assets.Scripts.Controllers.Npc.NpcController.MoveNpcTwitch (name, target);
                    }
                }
            }
        }

        /// <summary>
        /// Same walk as Dance, TryKill, TryKick and KillRandom: only the "user" string of each
        /// nested entry is read and handed to NpcController.
        /// </summary>
        public static void Follow (object obj) {
            UnityEngine.Debug.Log ("Follow " + obj);
            if (obj is Dictionary<string, object>) {
                var rawData = obj as Dictionary<string, object>;

                foreach (KeyValuePair<string, object> pair in rawData) {
                    var rawPair = pair.Value as Dictionary<string, object>;
                    if (rawPair != null) {
                        var name = rawPair["user"].ToString ();
                        Assets.Scripts.Controllers.Npc.NpcController.TryFollowTwitchUserControllNpc (name);
                    }
                }
            }
        }

        /// <summary>
        /// Hands each entry's "user" to the NPC controller's dance request.
        /// </summary>
        public static void Dance (object obj) {
            UnityEngine.Debug.Log ("Dance " + obj);
            if (obj is Dictionary<string, object>) {
                var rawData = obj as Dictionary<string, object>;

                foreach (KeyValuePair<string, object> pair in rawData) {
                    var rawPair = pair.Value as Dictionary<string, object>;
                    if (rawPair != null) {
                        var name = rawPair["user"].ToString ();
                        Assets.Scripts.Controllers.Npc.NpcController.TryDanceTwitchUserControllNpc (name);
                    }
                }
            }
        }

        /// <summary>
        /// Hands each entry's "user" to the NPC controller's kill attempt.
        /// </summary>
        public static void TryKill (object obj) {
            UnityEngine.Debug.Log ("TryKill " + obj);
            if (obj is Dictionary<string, object>) {
                var rawData = obj as Dictionary<string, object>;

                foreach (KeyValuePair<string, object> pair in rawData) {
                    var rawPair = pair.Value as Dictionary<string, object>;
                    if (rawPair != null) {
                        var name = rawPair["user"].ToString ();
                        Assets.Scripts.Controllers.Npc.NpcController.TryKillTwitchUserControllNpc (name);
                    }
                }
            }
        }

        /// <summary>
        /// Hands each entry's "user" to the NPC controller's kick attempt.
        /// </summary>
        public static void TryKick (object obj) {
            UnityEngine.Debug.Log ("TryKill " + obj);
            if (obj is Dictionary<string, object>) {
                var rawData = obj as Dictionary<string, object>;

                foreach (KeyValuePair<string, object> pair in rawData) {
                    var rawPair = pair.Value as Dictionary<string, object>;
                    if (rawPair != null) {
                        var name = rawPair["user"].ToString ();
                        Assets.Scripts.Controllers.Npc.NpcController.TryKickTwitchUserControllNpc (name);
                    }
                }
            }
        }

        /// <summary>
        /// Hands each entry's "user" to the NPC controller's random-kill request.
        /// </summary>
        public static void KillRandom (object obj) {
            UnityEngine.Debug.Log ("KillRandom " + obj);
            if (obj is Dictionary<string, object>) {
                var rawData = obj as Dictionary<string, object>;

                foreach (KeyValuePair<string, object> pair in rawData) {
                    var rawPair = pair.Value as Dictionary<string, object>;
                    if (rawPair != null) {
                        var name = rawPair["user"].ToString ();
                        Assets.Scripts.Controllers.Npc.NpcController.KillRandomTwitchUserControllNpc (name);
                    }
                }
            }
        }

        /// <summary>
        /// Reads "count" and "required" from the outer dictionary itself, not from nested entries.
        /// A value that is not a boxed long stores 0.
        /// </summary>
        public static void UpdateBribeData (object obj) {
            if (obj is Dictionary<string, object>) {
                var rawData = obj as Dictionary<string, object>;
                bribeCount = ToInt (rawData["count"]);
                bribeRequired = ToInt (rawData["required"]);
            }
        }

        /// <summary>
        /// Converts only a boxed long; a boxed int, a double or a string all return 0. In the
        /// default unchecked context the cast keeps the low 32 bits, so 4294967297 (2^32 + 1)
        /// becomes 1.
        /// </summary>
        public static int ToInt (System.Object obj) {
            if (obj is long) {
                return (int) ((long) obj);
            }
            return 0;
        }

        /// <summary>
        /// An unboxing cast, so only a boxed double succeeds. A boxed long or int throws
        /// InvalidCastException.
        /// </summary>
        public static double ToDouble (object obj) {
            return (double) (obj);
        }

        /// <summary>
        /// Unboxes a double first, then narrows it to float. Any other boxed type throws.
        /// </summary>
        public static float ToFloat (object obj) {
            return (float) ((double) (obj));
        }

        /// <summary>
        /// A reference cast: null comes back as null, and a non-string value throws
        /// InvalidCastException.
        /// </summary>
        public static string ToString (object obj) {
            return ((string) (obj));
        }

        /// <summary>
        /// Succeeds only for a boxed bool.
        /// </summary>
        public static bool ToBool (object obj) {
            return ((bool) (obj));
        }

        /// <summary>
        /// Here each top-level value is an error code, not a nested dictionary. Every entry makes
        /// one ChangeConnectionAction call, in enumeration order.
        /// </summary>
        public static void HandleErrors (object obj) {
            UnityEngine.Debug.Log ("HandleErrors " + obj);
            if (obj is Dictionary<string, object>) {
                var rawData = obj as Dictionary<string, object>;
                // Logs the value under key "0" when present, otherwise null.
                UnityEngine.Debug.Log ("HandleErrors not null " + (rawData.ContainsKey ("0") ? rawData["0"] : null));

                foreach (KeyValuePair<string, object> pair in rawData) {
                    UnityEngine.Debug.Log ("pair " + pair.Key + " " + pair.Value);
                    // Codes boxed as int or long are read; a code of 1 asks for a reconnect and
                    // every other code for a disconnect.
                    if ((pair.Value is int ? (int) (pair.Value) : ToInt (pair.Value)) == 1) {
                        // Reached for 1 boxed as int or long. A string "1" reads as 0 through
                        // ToInt and falls to the disconnect branch.
                        ServerInteractionController.ChangeConnectionAction (ServerInteractionController.ServerConnectionActionE.Reconnect);
                    } else {
                        ServerInteractionController.ChangeConnectionAction (ServerInteractionController.ServerConnectionActionE.Disconect);
                    }

                }
            }
        }

        /// <summary>
        /// Each nested entry needs "connectionStatus". Only the exact, case-sensitive strings
        /// "connected" and "disconnected" change the state; anything else is only logged.
        /// </summary>
        public static void HandleConnectionStatus (object obj) {
            UnityEngine.Debug.Log ("HandleConnectionStatus=");
            if (obj is Dictionary<string, object>) {
                var rawData = obj as Dictionary<string, object>;

                foreach (KeyValuePair<string, object> pair in rawData) {
                    var rawPair = pair.Value as Dictionary<string, object>;
                    if (rawPair != null) {
                        var phraseData = rawPair["connectionStatus"].ToString ();
                        UnityEngine.Debug.Log ("connectionStatus=" + phraseData);
                        if (phraseData.Equals ("connected")) {
                            ServerInteractionController.ChangeConnectionState (ServerInteractionController.ServerConnectionStateE.Connected);
                        }
                        if (phraseData.Equals ("disconnected")) {
                            ServerInteractionController.ChangeConnectionState (ServerInteractionController.ServerConnectionStateE.Disconected);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each nested entry needs "id", "code", "new" and "delete"; the log line reads "code" even
        /// when new is not 1. Numbers are parsed from their string form, so a non-numeric value
        /// throws FormatException. Example: id "3", new "1", delete "0", code "abc" calls
        /// UpdatePointCoin(3, "abc"). With both flags at 1, the coin is updated and then removed.
        /// </summary>
        public static void UpdatePointCoinListData (object obj) {
            if (obj is Dictionary<string, object>) {
                var rawData = obj as Dictionary<string, object>;

                foreach (KeyValuePair<string, object> pair in rawData) {
                    var rawPair = pair.Value as Dictionary<string, object>;
                    if (rawPair != null) {
                        UnityEngine.Debug.Log ("!!!!!!!!!!!!UpdatePointCoinListData" + rawPair["id"] + " " + rawPair["code"] + " " + rawPair["new"]);
                        var id = int.Parse (rawPair["id"].ToString ());
                        var isNew = int.Parse (rawPair["new"].ToString ());
                        var isDelete = int.Parse (rawPair["delete"].ToString ());
                        if (isNew == 1) {
                            var code = rawPair["code"].ToString ();
                            Assets.Scripts.Controllers.Game.GameController.Instance.twitchPointCoinController.UpdatePointCoin (id, code);
                        }
                        if (isDelete == 1) {
                            Assets.Scripts.Controllers.Game.GameController.Instance.twitchPointCoinController.RemovePointCoin (id);
                        }
                    }
                }
            }
            // Runs even when the payload was not a dictionary. The logged count is of UserList,
            // which this method does not change.
            App.View.Gui.TwitchUsersScrn.RefreshActiveUsers ();
            UnityEngine.Debug.Log ("FriendList: " + UserList.Count);
        }

        /// <summary>
        /// Passes each entry's "user" and "skin" strings to NpcController.TryChangeSkinTwitchUser.
        /// </summary>
        public static void ChangeNpcSkin (object obj) {
            if (obj is Dictionary<string, object>) {
                var rawData = obj as Dictionary<string, object>;

                foreach (KeyValuePair<string, object> pair in rawData) {
                    var rawPair = pair.Value as Dictionary<string, object>;
                    if (rawPair != null) {
                        var name = rawPair["user"].ToString ();
                        var skin = rawPair["skin"].ToString ();
                        Assets.Scripts.Controllers.Npc.NpcController.TryChangeSkinTwitchUser (name, skin);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uid and Color start as empty strings rather than null, so a fallback instance made in
    /// SayPhrase passes "" as the skin.
    /// </summary>
    public class FriendData {
        public string Uid = string.Empty;
        public int Points;
        public int Badge;
        public string Color = string.Empty;

        public FriendData () {

        }
    }
}
