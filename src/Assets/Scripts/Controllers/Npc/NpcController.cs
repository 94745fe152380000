using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.RayCaster;
using Assets.Scripts.Npc;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Controllers.Npc
{
    /// <summary>
    /// The register of the characters on the level: creates and removes them, knows the player,
    /// the cops and the hellhound, counts the characters that must die to win, answers who is
    /// near whom, and carries out the rules that touch several characters at once (suspicion,
    /// targets, the cops' target, pointing, dialogs, viewers' names).
    /// </summary>
    public class NpcController
    {
        /// <summary>
        /// Line of sight between characters: the mask the code's own sight rays use.
        /// </summary>
        public const int SightMask = 6656;
        /// <summary>
        /// Suspicion runs from 0 to this value; at it the character shows its suspicion sign.
        /// </summary>
        public const int MaxSuspicion = 100;
        /// <summary>
        /// How much longer the cops chase after the player got away from one: a plain default.
        /// </summary>
        public const int CopChaseIncrease = 100;

        private static NpcController _instance = new NpcController();

        private readonly List<NpcBase> _npcList = new List<NpcBase>();
        private readonly Dictionary<int, NpcBase> _npcById = new Dictionary<int, NpcBase>();
        private readonly Dictionary<NpcAiController.NpcAiTypeE, List<NpcBase>> _specLists =
            new Dictionary<NpcAiController.NpcAiTypeE, List<NpcBase>>();
        private readonly Dictionary<string, GameObject> _npcCacheDict = new Dictionary<string, GameObject>();
        private readonly Dictionary<NpcBase, GameObject> _positionTargets = new Dictionary<NpcBase, GameObject>();
        private NpcBase _player;
        private NpcBase _hellhound;
        private int _npcCounter;
        private int _maxAvailableCharacterCount;

        public static NpcController Instance
        {
            get { return _instance; }
        }

        public static void Init()
        {
            _instance = new NpcController();
        }

        #region register

        public static void AddToNpcCacheDict(string path)
        {
            if (!_instance._npcCacheDict.ContainsKey(path))
            {
                _instance._npcCacheDict[path] = GOManager.Load(path);
            }
        }

        public static Dictionary<string, GameObject> GetNpcCacheDict()
        {
            return _instance._npcCacheDict;
        }

        /// <summary>
        /// Makes a character from the look at the position, gives it its role and behaviours and
        /// registers it. Ordinary killable characters count towards the level's kills.
        /// </summary>
        public static NpcBase CreateNpc(Vector3 position, GameObject npcObj, NpcAiController.NpcAiTypeE aiType,
            ExternalBehavior startBehaviour, ExternalBehavior defaultBehaviour)
        {
            var npc = new NpcBase();
            npc.Init(npcObj);
            if (!npc.IsInit())
            {
                return null;
            }

            if (GameController.Instance != null && GameController.Instance.NpcContainer != null)
            {
                npc.GetNpcCompsData().Clip.transform.SetParent(GameController.Instance.NpcContainer.transform, false);
            }
            npc.SetPostion(position);

            _instance._npcList.Add(npc);
            _instance._npcById[npc.GetinstId()] = npc;

            NpcAiController.UpdateAiToType(npc, aiType);
            npc.BaseAiComp.Init(npc);
            npc.BaseAiComp.SetupBehaviours(startBehaviour, defaultBehaviour);

            if (IsCounted(npc))
            {
                npc.ParamsData.SetAffectedOnCounter(true);
                ChangeNpcCounter(1);
            }
            return npc;
        }

        private static bool IsCounted(NpcBase npc)
        {
            NpcStatusData s = npc.StatusData;
            return !s.IsPlayer && !s.IsSpecial && s.IsKillable && !s.IsImmuneToDamage && !s.IsDead;
        }

        /// <summary>
        /// Changes the number of characters still to kill. A rise adds to the total shown; a fall
        /// is a kill (or an arrest) shown on the score, and the level is won when none is left.
        /// </summary>
        public static void ChangeNpcCounter(int value)
        {
            _instance._npcCounter += value;
            if (value > 0)
            {
                ScoreGui.IncreaseTotalNpcCountAndUpdateGui(value);
                return;
            }

            GameController game = GameController.Instance;
            for (int i = 0; i < -value; i++)
            {
                game.AddKilled();
            }
            if (game.MainScreenScore != null)
            {
                game.MainScreenScore.UpdateScore();
            }

            // Checked on the next tick, once the kill has run its course, and only if nothing
            // else (a level timer's own win) has ended the level meanwhile.
            if (_instance._npcCounter <= 0 && _instance._player != null)
            {
                _instance._player.AddTimer(1, CheckWin, true);
            }
        }

        /// <summary>
        /// The level is won when no character that counts is left and the player is still free.
        /// </summary>
        private static void CheckWin()
        {
            GameController game = GameController.Instance;
            NpcBase player = _instance._player;
            if (_instance._npcCounter <= 0 && !game.IsWinGame && !game.IsLoosedGame && player != null &&
                !player.StatusData.IsDead && !player.StatusData.IsArrested)
            {
                game.WinGame();
            }
        }

        public static void KillNpc(NpcBase npc)
        {
            if (npc == null)
            {
                return;
            }
            npc.Kill();
        }

        /// <summary>
        /// Removes the character from the level; a character not registered (or already removed)
        /// is left alone.
        /// </summary>
        public static void DestructNpc(NpcBase npc)
        {
            if (npc == null || !_instance._npcList.Remove(npc))
            {
                return;
            }
            _instance._npcById.Remove(npc.GetinstId());

            GameObject positionTarget;
            if (_instance._positionTargets.TryGetValue(npc, out positionTarget))
            {
                Object.Destroy(positionTarget);
                _instance._positionTargets.Remove(npc);
            }

            npc.Destruct();

            if (_instance._player == npc)
            {
                _instance._player = null;
            }
            if (_instance._hellhound == npc)
            {
                _instance._hellhound = null;
            }
        }

        public static void DestroyAllNpc()
        {
            foreach (NpcBase npc in _instance._npcList.ToList())
            {
                DestructNpc(npc);
            }
            _instance._npcList.Clear();
            _instance._npcById.Clear();
            _instance._specLists.Clear();
            _instance._positionTargets.Clear();
            _instance._npcCacheDict.Clear();
            _instance._player = null;
            _instance._hellhound = null;
            _instance._npcCounter = 0;
        }

        public static void AddToSpecList(NpcBase npc)
        {
            NpcAiController.NpcAiTypeE type = npc.StatusData.NpcAiType;
            List<NpcBase> list;
            if (!_instance._specLists.TryGetValue(type, out list))
            {
                list = new List<NpcBase>();
                _instance._specLists[type] = list;
            }
            if (!list.Contains(npc))
            {
                list.Add(npc);
            }
        }

        public static void RemoveFromSpecList(NpcBase npc)
        {
            foreach (List<NpcBase> list in _instance._specLists.Values)
            {
                list.Remove(npc);
            }
        }

        /// <summary>
        /// The living characters of the role (dead ones leave their role's list).
        /// </summary>
        public static List<NpcBase> GetSpecList(NpcAiController.NpcAiTypeE type)
        {
            List<NpcBase> list;
            if (!_instance._specLists.TryGetValue(type, out list))
            {
                return new List<NpcBase>();
            }
            return new List<NpcBase>(list);
        }

        /// <summary>
        /// The living special characters (cops, doctors, guards...) of every role.
        /// </summary>
        public static List<NpcBase> GetSpecList()
        {
            return _instance._specLists.Values.SelectMany(e => e).Where(e => e.StatusData.IsSpecial).ToList();
        }

        /// <summary>
        /// A copy of the register, so callers may kill or remove characters while going through
        /// it.
        /// </summary>
        public static List<NpcBase> GetNpcList()
        {
            return new List<NpcBase>(_instance._npcList);
        }

        public static List<NpcBase> GetNpcListByNamePart(string namePart)
        {
            return _instance._npcList.Where(npc => npc.GetNpcCompsData().Clip != null &&
                                                   npc.GetNpcCompsData().Clip.name.Contains(namePart)).ToList();
        }

        /// <summary>
        /// The character that the object (its clip or anything under the clip) belongs to.
        /// </summary>
        public static NpcBase GetNpcFromObject(GameObject obj)
        {
            Transform t = obj != null ? obj.transform : null;
            while (t != null)
            {
                NpcBase npc;
                if (_instance._npcById.TryGetValue(t.gameObject.GetInstanceID(), out npc))
                {
                    return npc;
                }
                t = t.parent;
            }
            return null;
        }

        public static int GetLiveKillableNpcCount()
        {
            return _instance._npcList.Count(npc => npc.ParamsData.GetAffectedOnCounter() && !npc.StatusData.IsDead);
        }

        public static void SetCollidersActive(NpcBase npc, bool state)
        {
            if (npc == null || npc.GetNpcCompsData().Clip == null)
            {
                return;
            }
            foreach (Collider col in npc.GetNpcCompsData().Clip.GetComponentsInChildren<Collider>(true))
            {
                col.enabled = state;
            }
        }

        #endregion

        #region player, cops, hellhound

        public static void SetPlayer(NpcBase npc)
        {
            _instance._player = npc;
        }

        public static NpcBase GetPlayer()
        {
            return _instance._player;
        }

        public static int GetPlayerId()
        {
            return _instance._player != null ? _instance._player.GetinstId() : 0;
        }

        public static void CanPlayerControll(bool state)
        {
            GameController.Instance.PlayerCanControll = state;
        }

        public static void SetHellhound(NpcBase npc)
        {
            _instance._hellhound = npc;
        }

        public static NpcBase GetHellhound()
        {
            return _instance._hellhound;
        }

        /// <summary>
        /// A cop on the level, still fit to arrest, or null.
        /// </summary>
        public static NpcBase GetCop()
        {
            return GetSpecList(NpcAiController.NpcAiTypeE.Cop).FirstOrDefault(
                cop => !cop.StatusData.IsDead && !cop.StatusData.IsArrested && cop.BaseAiComp != null);
        }

        public static bool IsSomeoneCallingCops()
        {
            return _instance._npcList.Any(npc => npc.StatusData.IsCallingCops && !npc.StatusData.IsDead);
        }

        /// <summary>
        /// Makes the character the one the police arrest, and sends every cop on the level after
        /// it.
        /// </summary>
        public void ChangeCopCurrTarget(NpcBase target)
        {
            if (target == null || target.StatusData.IsDead)
            {
                return;
            }
            GameController.Instance.SetPoliceArrestNpc(target);
            foreach (NpcBase cop in GetSpecList(NpcAiController.NpcAiTypeE.Cop))
            {
                if (!cop.StatusData.IsDead && cop.BaseAiComp != null)
                {
                    cop.BaseAiComp.StopAllChains();
                    BehaviourController.LoadAndRunTree(cop.BaseAiComp, BehaviourController.TreeBehE.ArrestTargetBeh);
                }
            }
        }

        public static void IncreaseCopChaseDifficulty()
        {
            GameController.Instance.CopMaxChaseTimer += CopChaseIncrease;
        }

        /// <summary>
        /// The player took the merchant's goods: the merchant packs up.
        /// </summary>
        public void TakeItemFromMerchant()
        {
            foreach (NpcBase npc in GetNpcList())
            {
                if (npc.BaseAiComp != null && !npc.StatusData.IsDead && npc.BaseAiComp.IsMerchant())
                {
                    BehaviourController.LoadAndRunTree(npc.BaseAiComp, BehaviourController.TreeBehE.ItemMerchantFinish);
                }
            }
        }

        public static void PointFingerToKiller(NpcBase npc, NpcBase killer)
        {
            if (npc == null || npc.BaseAiComp == null || killer == null)
            {
                return;
            }
            npc.BaseAiComp.StartPointingTask(killer);
        }

        /// <summary>
        /// Shows every living character's sight spot.
        /// </summary>
        public static void SpotAllNpc()
        {
            foreach (NpcBase npc in GetNpcList())
            {
                if (!npc.StatusData.IsDead && npc.GetNpcCompsData().NpcSpot != null)
                {
                    npc.ShowNpcSpot();
                }
            }
        }

        #endregion

        #region near and seen

        /// <summary>
        /// Whether the character faces the position (a flipped character faces left).
        /// </summary>
        public static bool PropperDirection(NpcBase npc, Vector3 position)
        {
            float x = npc.GetReyCastPosition().x;
            return npc.StatusData.IsFlipped ? position.x <= x : position.x >= x;
        }

        private static bool Sees(NpcBase from, NpcBase to, int layerMask)
        {
            return to.GetNpcCompsData().Clip != null &&
                   RaycastHelper.RaycastPingOneObject(from.GetReyCastPosition(), to.GetReyCastPosition(),
                       to.GetNpcCompsData().Clip.transform, layerMask);
        }

        /// <summary>
        /// The characters with the status within the radius of the character, nearest first;
        /// onlyVisible keeps those a ray from the character reaches.
        /// </summary>
        public static List<NpcBase> GetNearbyNpcList(NpcBase npc, float radius, NpcStatusDataController.StatusE status,
            bool ignoreSelf = true, bool onlyVisible = false, int layerMask = SightMask)
        {
            if (npc == null)
            {
                return new List<NpcBase>();
            }
            Vector3 center = npc.GetReyCastPosition();
            return _instance._npcList
                .Where(other => (!ignoreSelf || other != npc) && other.GetNpcCompsData().Clip != null &&
                                Vector2.Distance(other.GetReyCastPosition(), center) <= radius &&
                                NpcStatusDataController.CompareToStatus(other, status) &&
                                (!onlyVisible || other == npc || Sees(npc, other, layerMask)))
                .OrderBy(other => Vector2.Distance(other.GetReyCastPosition(), center))
                .ToList();
        }

        /// <summary>
        /// The characters that can grow suspicious and see the player now: within their
        /// body-spotting radius, facing the player, with a clear ray to the player.
        /// </summary>
        public static List<NpcBase> GetSuspListNearPlayer()
        {
            NpcBase player = _instance._player;
            if (player == null || player.StatusData.Invisible)
            {
                return new List<NpcBase>();
            }
            Vector3 playerPos = player.GetReyCastPosition();
            return _instance._npcList
                .Where(npc => npc != player &&
                              NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.CanShowSuspicion) &&
                              Vector2.Distance(npc.GetReyCastPosition(), playerPos) <= npc.ParamsData.GetSpotBodiesRadius() &&
                              PropperDirection(npc, playerPos) && Sees(npc, player, SightMask))
                .ToList();
        }

        /// <summary>
        /// Adds to the character's suspicion, kept between 0 and MaxSuspicion; at the top the
        /// character shows it.
        /// </summary>
        public static void ChangeSuspicionVal(NpcBase npc, int value)
        {
            if (npc == null || npc.StatusData.IsDead || npc.StatusData.IsPlayer || !npc.StatusData.CanModifySusp)
            {
                return;
            }
            npc.StatusData.SuspVal = Mathf.Clamp(npc.StatusData.SuspVal + value, 0, MaxSuspicion);
            if (npc.StatusData.SuspVal >= MaxSuspicion)
            {
                StatusEffectController.AddUnique(npc, StatusEffectData.EffectTidE.MaxSuspicious);
            }
            else
            {
                StatusEffectController.RemoveByTid(npc, StatusEffectData.EffectTidE.MaxSuspicious);
                npc.StatusData.ShowSuspSign = false;
            }
        }

        /// <summary>
        /// The body the player stands by and may pick up (the one CharLogic marked).
        /// </summary>
        public static NpcBase GetBodytoPick()
        {
            return _instance._npcList.FirstOrDefault(npc => npc.StatusData.ShowPickSign &&
                NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.CanBePickedByPlayer));
        }

        /// <summary>
        /// Every body on the level that the player may pick up.
        /// </summary>
        public static List<NpcBase> GetBodytoPickList()
        {
            return _instance._npcList.Where(npc =>
                NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.CanBePickedByPlayer)).ToList();
        }

        #endregion

        #region targets

        private static bool FitsConditions(NpcBase npc, TargetMono target, bool ignoreBusy, bool ignoreLocked,
            AreaManager.Areas areaCondition, int radiusMask)
        {
            if (target == null)
            {
                return false;
            }
            if (!ignoreBusy && target.IsBusy)
            {
                return false;
            }
            if (!ignoreLocked && target.Locked)
            {
                return false;
            }
            if (areaCondition != AreaManager.Areas.All && target.Location != areaCondition)
            {
                return false;
            }
            if (radiusMask > 0 && Vector2.Distance(target.transform.position, npc.GetReyCastPosition()) > radiusMask)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends the character to the object: to the target node it is, or after it when it is
        /// not a node (a body, another character).
        /// </summary>
        public static bool SetNpcTarget(NpcBase npc, GameObject obj)
        {
            if (npc == null || obj == null)
            {
                return false;
            }
            TargetMono target = TargetController.GetTargetFromObject(obj);
            if (target != null)
            {
                TargetController.SetTargetNpc(target, npc);
            }
            else
            {
                npc.SetDynamicTarget(obj);
            }
            return true;
        }

        /// <summary>
        /// Sends the character to a point, through a marker object kept for it.
        /// </summary>
        public static bool SetNpcTarget(NpcBase npc, Vector3 position)
        {
            if (npc == null)
            {
                return false;
            }
            GameObject marker;
            if (!_instance._positionTargets.TryGetValue(npc, out marker) || marker == null)
            {
                marker = new GameObject("PositionTarget" + npc.GetinstId());
                _instance._positionTargets[npc] = marker;
            }
            marker.transform.position = position;
            npc.SetDynamicTarget(marker);
            return true;
        }

        public static bool SetNpcTarget(NpcBase npc, GameObject obj, bool ignoreBusy, bool ignoreLocked,
            AreaManager.Areas areaCondition, int radiusMask)
        {
            if (npc == null || obj == null)
            {
                return false;
            }
            TargetMono target = TargetController.GetTargetFromObject(obj);
            if (!FitsConditions(npc, target, ignoreBusy, ignoreLocked, areaCondition, radiusMask))
            {
                return false;
            }
            TargetController.SetTargetNpc(target, npc);
            return true;
        }

        /// <summary>
        /// Sends the character to one of the nodes whose name holds the label, picked at random
        /// among those that fit the conditions.
        /// </summary>
        public static bool SetNpcTarget(NpcBase npc, string label, bool ignoreBusy, bool ignoreLocked,
            AreaManager.Areas areaCondition, int radiusMask)
        {
            if (npc == null)
            {
                return false;
            }
            List<TargetMono> targets = TargetController.GetTargetListByLabel(label);
            if (targets == null)
            {
                return false;
            }
            return SetRandomTarget(npc, targets.Where(t => FitsConditions(npc, t, ignoreBusy, ignoreLocked, areaCondition, radiusMask)).ToList());
        }

        private static bool SetRandomTarget(NpcBase npc, List<TargetMono> targets)
        {
            if (targets.Count > 1)
            {
                targets.Remove(npc.GetCurrentTarget());
            }
            if (targets.Count == 0)
            {
                return false;
            }
            TargetController.SetTargetNpc(targets[Random.Range(0, targets.Count)], npc);
            return true;
        }

        /// <summary>
        /// Sends the character to a free node anywhere, other than the one it has.
        /// </summary>
        public static bool SetNpcRandomTarget(NpcBase npc)
        {
            if (npc == null)
            {
                return false;
            }
            return SetRandomTarget(npc, TargetController.GetUnbusyTargetsList());
        }

        /// <summary>
        /// Sends the character to a free node in one of the areas, other than the one it has; false
        /// when the areas have no free node. isCorrectCount changes nothing.
        /// </summary>
        public static bool SetNpcAreaTarget(NpcBase npc, bool isCorrectCount, AreaManager.Areas[] areas)
        {
            if (npc == null || areas == null || areas.Length == 0)
            {
                return false;
            }
            return SetRandomTarget(npc, TargetController.GetUnbusyTargetsList(areas));
        }

        /// <summary>
        /// Sends the character to a free node outside the area it stands in.
        /// </summary>
        public static bool SetNpcAnotherAreaTarget(NpcBase npc, bool ignoreLocked)
        {
            if (npc == null)
            {
                return false;
            }
            AreaManager.Areas area = npc.GetArea();
            List<TargetMono> targets = TargetController.GetAllTargets()
                .Where(t => !t.IsBusy && (ignoreLocked || !t.Locked) && t.Location != area).ToList();
            return SetRandomTarget(npc, targets);
        }

        /// <summary>
        /// Moves the character at once to the teleport node of the area its target lies in.
        /// </summary>
        public static void TeleportNpc(NpcBaseAi npcAi)
        {
            if (npcAi == null || npcAi.Npc == null)
            {
                return;
            }
            NpcBase npc = npcAi.Npc;
            TargetMono current = npc.GetCurrentTarget();
            if (current == null)
            {
                return;
            }
            TargetMono node = TargetController.GetTeleportNodetoArea(current.Location);
            npc.SetPostion(node != null ? node.transform.position : current.transform.position);
        }

        #endregion

        #region dialogs

        /// <summary>
        /// What a witness says when the police are already coming.
        /// </summary>
        public static string GetNpcStartMessage()
        {
            return Lang.Transl("police is already on the way");
        }

        /// <summary>
        /// The character says the line. A filter of N lets N in a hundred lines go unsaid; a
        /// flood line replaces a line being said, any other is dropped while a line is up and
        /// goes after a time.
        /// </summary>
        public static void PlayCharDialog(NpcBase npc, string text, bool isFlood = false, int dialogFilter = 0)
        {
            if (npc == null || npc.StatusData.IsDead || string.IsNullOrEmpty(text) || npc.GetDialogController() == null)
            {
                return;
            }
            if (dialogFilter > 0 && Random.Range(0, 100) < dialogFilter)
            {
                return;
            }
            if (isFlood)
            {
                npc.GetDialogController().ShowDialogText(text);
            }
            else
            {
                npc.GetDialogController().ShowDialogTextAndRemoveOnTimer(text);
            }
        }

        /// <summary>
        /// The character makes the sound named by sound[0] (a sound list of the audio controller),
        /// heard from where it stands. Nothing tells what isFlood means for a sound: it changes
        /// nothing here.
        /// </summary>
        public static void PlaySoundDialog(NpcBase npc, string[] sound, bool isFlood, int dialogFilter, bool loop)
        {
            if (npc == null || npc.StatusData.IsDead)
            {
                return;
            }
            if (dialogFilter > 0 && Random.Range(0, 100) < dialogFilter)
            {
                return;
            }
            var clips = (string[]) typeof(AudioController).GetField(sound[0]).GetValue(AudioController.Instance);
            AudioController.Instance.PlayAudio(clips, AudioController.ChannelTypeE.Effects, loop);
            AudioController.Instance.SetSoundProps(clips, npc.GetNpcCompsData().Clip.transform.position, 100f, 50f);
        }

        #endregion

        #region viewers' names

        private static bool CanBeNamed(NpcBase npc)
        {
            return !npc.StatusData.IsPlayer && !npc.StatusData.IsDead && !npc.StatusData.IsSpecial &&
                   !npc.StatusData.IsStatic && !npc.StatusData.IsCreature && !npc.HasTwitchUserName();
        }

        /// <summary>
        /// Tells the server of the connected session how many characters the viewers may name,
        /// so that it gives no more names than there are characters. The count is kept and sent
        /// again when the connection opens, which may be after the level's spawners told it.
        /// </summary>
        public static void SendMaxAvailableCharacterCountToNameIt()
        {
            _instance._maxAvailableCharacterCount = _instance._npcList.Count(CanBeNamed);
            SendKeptCharacterCountToNameIt();
        }

        public static void SendKeptCharacterCountToNameIt()
        {
            if (ServerInteractionController.IsConnected())
            {
                App.Server.ServerRequest.SendMaxAvailableCharacterCountToNameIt(_instance._maxAvailableCharacterCount);
            }
        }

        /// <summary>
        /// Gives the viewer's name to a random character that has none.
        /// </summary>
        public static void GiveName(string name)
        {
            if (string.IsNullOrEmpty(name) || GetNamedNpc(name) != null)
            {
                return;
            }
            List<NpcBase> free = _instance._npcList.Where(CanBeNamed).ToList();
            if (free.Count == 0)
            {
                return;
            }
            free[Random.Range(0, free.Count)].EnableTwitchUserName(name);
        }

        private static NpcBase GetNamedNpc(string name)
        {
            return _instance._npcList.FirstOrDefault(npc => !npc.StatusData.IsDead && npc.HasTwitchUserName() &&
                                                            npc.GetTwitchUserName() == name);
        }

        private static void RunNamedBehaviour(string name, BehaviourController.TreeBehE tree)
        {
            NpcBase npc = GetNamedNpc(name);
            if (npc == null || npc.BaseAiComp == null ||
                !NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.CanBeFoundAsKiller))
            {
                return;
            }
            npc.BaseAiComp.StopAllChains();
            BehaviourController.LoadAndRunTree(npc.BaseAiComp, tree);
        }

        /// <summary>
        /// The viewer's character walks to the node of that name.
        /// </summary>
        public static void MoveNpcTwitch(string name, string target)
        {
            NpcBase npc = GetNamedNpc(name);
            if (npc == null || npc.BaseAiComp == null)
            {
                return;
            }
            TargetMono node = TargetController.GetTargetByLabel(target);
            if (node == null)
            {
                return;
            }
            npc.BaseAiComp.StopAllChains();
            TargetController.SetTargetNpc(node, npc);
            BehaviourController.LoadAndRunTree(npc.BaseAiComp, BehaviourController.TreeBehE.MoveNpcTwitchBeh);
        }

        public static void TryFollowTwitchUserControllNpc(string name)
        {
            RunNamedBehaviour(name, BehaviourController.TreeBehE.TwitchFollowBeh);
        }

        public static void TryDanceTwitchUserControllNpc(string name)
        {
            RunNamedBehaviour(name, BehaviourController.TreeBehE.TwitchDanceBeh);
        }

        public static void TryKillTwitchUserControllNpc(string name)
        {
            RunNamedBehaviour(name, BehaviourController.TreeBehE.TwitchKillerBeh);
        }

        public static void TryKickTwitchUserControllNpc(string name)
        {
            RunNamedBehaviour(name, BehaviourController.TreeBehE.TwitchKick);
        }

        public static void KillRandomTwitchUserControllNpc(string name)
        {
            RunNamedBehaviour(name, BehaviourController.TreeBehE.KillRandomFromTwitch);
        }

        /// <summary>
        /// The viewer's character puts on the look named by the skin (an alternative animation
        /// set).
        /// </summary>
        public static void TryChangeSkinTwitchUser(string name, string skin)
        {
            NpcBase npc = GetNamedNpc(name);
            if (npc == null || npc.GetNpcBaseAlternativeAnimation() == null)
            {
                return;
            }
            AlternativeAnimation.AnimationTypeE type;
            if (System.Enum.TryParse(skin, true, out type))
            {
                npc.GetNpcBaseAlternativeAnimation().SwitchAnimationToType(type);
            }
        }

        #endregion
    }
}
