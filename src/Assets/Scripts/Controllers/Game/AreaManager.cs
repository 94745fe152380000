/*
 * Maps world positions and NPCs onto named areas of a level, and carries out area-wide commands
 * such as driving NPCs out, calling them in, and locking or unlocking the target nodes of those
 * areas. Init finds the Areas host object and hides its children. GetZones then caches, for each
 * Areas name, the child objects of the host child with that name; their renderer bounds are the
 * geometry of the area. Queries rebuild the cache whenever it is empty. AreaAction dispatches to
 * LeaveArea, CallInArea, LockAreas and UnlockAreas, which share the one-shot clip-name and
 * NPC-count filters and the isCorrectCount flag.
 */
namespace Assets.Scripts.Controllers.Game
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Assets.Scripts.Controllers.Npc;
    using Assets.Scripts.Core.GameObjectManager;
    using Assets.Scripts.Npc;
    using Assets.Scripts.SceneObjects;
    using UnityEngine;

    /// <summary>
    /// Everything is static apart from OnDestract, so the cache and filters are shared by every
    /// caller.
    /// </summary>
    public class AreaManager : MonoBehaviour
    {
        /// <summary>
        /// Values are grouped in blocks of ten per location. Each name has to match a child object
        /// under AssetRoot/Level/Areas exactly, since GetZones looks children up by
        /// area.ToString(). All (0) is also what GetObjectArea returns when no zone matches.
        /// </summary>
        public enum Areas
        {
            All = 0,
            House_Bedroom = 1,
            House_GamerRoom = 2,
            House_RightRoom = 3,
            House_Toilet = 4,
            House_Bath = 5,
            House_Balcony = 6,
            House_Kitchen = 7,
            House_LeftRoom = 8,
            House_Hall = 9,
            House_Outdoor = 10,
            House_Dancefloor = 11,
            Roof_Pool = 20,
            Roof_LeftStage = 21,
            Roof_RightStage = 22,
            Roof_Banquet = 23,
            Roof_Helicopter = 24,
            Roof_FrontWall = 25,
            Roof_Bar = 26,
            Roof_PoolBorder = 27,
            Roof_Dancefloor = 28,
            Rancho_Hall = 30,
            Rancho_RightRoom = 31,
            Rancho_LittleRoom = 32,
            Rancho_Garage = 33,
            Rancho_GarageYard = 34,
            Rancho_Stable = 35,
            Rancho_StableYard = 36,
            Rancho_Yard = 37,
            Rancho_Road = 38,
            Rancho_Bike = 39,
            Sawmill_Camping = 40,
            Sawmill_Beach = 41,
            Sawmill_ScrapYard = 42,
            Sawmill_Sawmill = 43,
            Sawmill_DanceArea = 44,
            Sawmill_Water = 45,
            Sawmill_Scene = 46,
            Vegas_Hall = 51,
            Vegas_LeftRoom = 52,
            Vegas_RightRoom = 53,
            Vegas_Kitchen = 54,
            Vegas_Corridor = 55,
            Vegas_Pool = 56,
            Vegas_Scene = 57,
            Vegas_Repository = 58,
            Vegas_Outdoor = 59,
            Yacht_DeckHouse = 60,
            Yacht_Deck = 61,
            Yacht_LeftBort = 62,
            Yacht_RightBort = 63,
            Yacht_Stern = 64,
            Yacht_Tailgate = 65,
            Miami_Scene = 70,
            Miami_Road = 71,
            Miami_RightwardsBeach = 72,
            Miami_LeftwardsBeach = 73,
            Miami_DanceZone = 74,
            Halloween_Bath = 80,
            Halloween_Toilet = 81,
            Halloween_Operating = 82,
            Halloween_Library = 83,
            Halloween_Bedroom = 84,
            Halloween_TortureRoom = 85,
            Halloween_Outside = 86,
            Halloween_Hall = 87,
            Halloween_FuneralRoom = 88,
            Halloween_Kitchen = 89,
            Metro_Stop = 90,
            Metro_DjArea = 91,
            Metro_Banquet = 92,
            Metro_MainCorridor = 93,
            Metro_ExitCorridor = 94,
            Metro_Corridor = 95,
            Metro_Escalator = 96,
            Tutorial_Main = 100,
            Bus_Bus = 110,
            Bus_Outside = 120,
            Campus_Hall = 130,
            Campus_LeftToilet = 131,
            Campus_RightToilet = 132,
            Campus_LeftCorridor = 133,
            Campus_RightCorridor = 134,
            Campus_GuitaristRoom = 135,
            Campus_SportRoom = 136,
            Campus_DirtyRoom = 137,
            Campus_GreyRoom = 138,
            Campus_PinkRoom = 139,
            Campus_SimpleRoom = 140,
            Campus_Outside = 141,
            CyberPunk_Stop = 150,
            CyberPunk_DjArea = 151,
            CyberPunk_Banquet = 152,
            CyberPunk_MainCorridor = 153,
            CyberPunk_Corridor = 154,
            CyberPunk_Railway = 155,
            Me
        }

        /// <summary>
        /// Each action is turned into calls to LeaveArea, CallInArea, LockAreas, UnlockAreas and
        /// TargetController inside AreaAction.
        /// </summary>
        public enum AreaActions
        {
            CastOut, // Выгнать
            CastOutAndNoTargetIn, // Выгнать + закрыть для респавна
            CastOutAndDisableArea, // Выгнать + закрыть для респавна + закрыть проходы
            CastOutAndMaskedArea, // Выгнать + НПС-маскировка
            CastOutWithoutPlayer, // Выгнать всех кроме игрока
            CallIn, // Позвать
            CallAllIn, // Позвать всех
            CallAllInAndLock, // Позвать всех + закрыть для респавна
            Unlock, // Открыть для респавна
            UnlockDisabled // Открыть для респавна + включить отключённого
        }

        /// <summary>
        /// Values are copied from Areas, so a cast between the two enums keeps the same area.
        /// </summary>
        public enum OutdoorsAreasE
        {
            House_Outdoor = Areas.House_Outdoor,
            Rancho_GarageYard = Areas.Rancho_GarageYard,
            Rancho_StableYard = Areas.Rancho_StableYard,
            Rancho_Yard = Areas.Rancho_Yard,
            Rancho_Road = Areas.Rancho_Road,
            Halloween_Outside = Areas.Halloween_Outside
        }

        // Только те зоны, которые заблокированы у нас
        public enum LockedAreasE
        {
            /// <summary>
            /// IsAreaLocked compares member names with Areas names, so only the names here decide
            /// which areas count as locked, not the numeric values.
            /// </summary>
            Sawmill_Water = Areas.Sawmill_Water,
            Roof_Pool = 1,
            Vegas_Pool = Areas.Vegas_Pool,
            Halloween_Operating = Areas.Halloween_Operating
        }

        /// <summary>
        /// Created once when the type is loaded and handed out through Instance.
        /// </summary>
        private static readonly GOManager _instance = new GOManager();
        private static GameObject _host;

        /// <summary>
        /// Cache from each area to the child objects of its host child. Every cached object is
        /// expected to carry a Renderer, because the queries read its bounds without a null check.
        /// </summary>
        private static readonly Dictionary<Areas, List<GameObject>> areaZones = new Dictionary<Areas, List<GameObject>>();


        /// <summary>
        /// Filled by GetPasses from door objects whose Tag holds an Areas name; the first door
        /// found for an area wins.
        /// </summary>
        private static Dictionary<Areas, UObjDoorsAi> Passes = new Dictionary<Areas, UObjDoorsAi>();


        /// <summary>
        /// Set by CallInArea with the areas of the latest call-in and returned by GetCallInAreas.
        /// </summary>
        private static Areas[] _callInAreas;

        /// <summary>
        /// Behaviour trees started on NPCs that are sent out of or into areas. They are public, so
        /// assigning them changes what every later LeaveArea, LockAreas and CallInArea run.
        /// </summary>
        public static BehaviourController.TreeBehE GoOutBeh = BehaviourController.TreeBehE.GoOutRoomBeh;
        public static BehaviourController.TreeBehE GoInBeh = BehaviourController.TreeBehE.GoInRoomBeh;

        /// <summary>
        /// Filter values for FilterNpc. AreaAction resets both after every action, so they must be
        /// set right before the AreaAction call they should affect.
        /// </summary>
        private static string clipNamePart;
        private static int maxNpcCount;
        /// <summary>
        /// Chooses the CallInArea mode: true fills free target nodes one by one, false sends every
        /// eligible NPC.
        /// </summary>
        public static bool isCorrectCount = false;

        public static GOManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Finds the Areas host, moves it to Z -10 and keeps it active while hiding all of its
        /// children, then builds the zone cache.
        /// </summary>
        public static void Init()
        {
            _host = GameObject.Find("AssetRoot/Level/Areas");
            _host.SetZ(-10);
            GOManager.SetActive(_host, true);
            _host.GetAllChilds().ForEach(e => GOManager.SetActive(e, false));

            GetZones();
        }

        /// <summary>
        /// When the host is not set yet it calls Init, which itself calls GetZones. The outer call
        /// then clears and rebuilds the same cache.
        /// </summary>
        private static void GetZones()
        {
            if (_host == null)
                Init();

            areaZones.Clear();

            // An area without a matching host child is left out of the cache, so later lookups by
            // that key in InAreas would fail.
            foreach (Areas area in Enum.GetValues(typeof(Areas)))
            {
                GameObject areaObject = _host.GetChildByName(area.ToString());

                if (areaObject != null)
                    if (!areaZones.ContainsKey(area))
                        areaZones.Add(area, areaObject.GetAllChilds());
            }
        }

        /// <summary>
        /// Returns true when the area's name equals a LockedAreasE member name; for example
        /// Areas.Vegas_Pool gives true and Areas.Vegas_Hall gives false.
        /// </summary>
        public static bool IsAreaLocked(Areas area)
        {
            foreach (LockedAreasE laE in Enum.GetValues(typeof(LockedAreasE)))
            {
                if (area.ToString() == laE.ToString())
                    return true;
            }
            return false;
        }

        public static bool IsObjectInClosedArea(Vector3 pos)
        {
            return IsAreaLocked(GetObjectArea(pos));
        }

        /// <summary>
        /// Returns the first cached area that has a zone whose renderer bounds contain the
        /// position. If none does, it tries again with a 1×1×500 box around the position, so depth
        /// is ignored. When both searches fail it returns Areas.All.
        /// </summary>
        public static Areas GetObjectArea(Vector3 position)
        {
            Bounds bound = new Bounds(position, new Vector3(1, 1, 500));

            if (areaZones.Keys.Count == 0)
                GetZones();

            // Сначала ищем ареал, в который входит наша позиция
            Areas area = areaZones.Keys.FirstOrDefault(areas =>
                areaZones[areas].Any(o =>
                     o.transform.GetComponent<Renderer>().bounds.Contains(position)));

            // Если не нашли, ищем то, в которое она также попадает
            // Используется для NpcController.IsInNoCollisionLocation()
            if (area == 0)
            {
                // FirstOrDefault on enum keys gives 0, which is Areas.All, when nothing matches;
                // that is why the fallback test above compares with 0.
                area = areaZones.Keys.FirstOrDefault(areas =>
                    areaZones[areas].Any(o =>
                    o.transform.GetComponent<Renderer>().bounds.Intersects(bound)));
            }

            return area;
        }

        /// <summary>
        /// True when the NPC's Face renderer bounds overlap any zone of any listed area. A listed
        /// area with no cache entry makes the dictionary lookup throw.
        /// </summary>
        public static bool InAreas(NpcBase npc, params Areas[] areas)
        {
            if (areaZones.Keys.Count == 0)
                GetZones();

            // Where(...).Any() gives true as soon as one listed area overlaps.
            return areas.Where(area => 
                areaZones[area].Any(o => 
                    o.transform.GetComponent<Renderer>().bounds.Intersects(npc.Face.transform.GetComponent<Renderer>().bounds))).Any();
        }

        /// <summary>
        /// Also includes NPCs that are still outside the areas but whose current target node lies
        /// in one of them, so NPCs on their way in are caught too.
        /// </summary>
        public static List<NpcBase> GetNpcsInAreas(params Areas[] areas)
        {
            if (areaZones.Keys.Count == 0)
                GetZones();

            return Assets.Scripts.Controllers.Npc.NpcController.GetNpcList().Where(npc => areas.Contains(npc.GetArea()) || (npc.GetCurrentTarget() != null && areas.Contains(npc.GetCurrentTarget().Location))).ToList();
        }

        /// <summary>
        /// Like GetNpcsInAreas, but goes only by the NPC's present area and ignores where its
        /// target lies.
        /// </summary>
        public static List<NpcBase> GetNpcsInDirectTargetAreas(params Areas[] areas)
        {
            if (areaZones.Keys.Count == 0)
                GetZones();

            return Assets.Scripts.Controllers.Npc.NpcController.GetNpcList().Where(npc => areas.Contains(npc.GetArea())).ToList();
        }

        /// <summary>
        /// Walks the children of AssetRoot/Level/UObjectsContainer/DynamicZ and records the door
        /// components that have a non-empty Tag.
        /// </summary>
        private static void GetPasses()
        {
            GameObject level = GameObject.Find("AssetRoot");
            GameObject area = level.GetChildByName("Level");
            GameObject cont = area.GetChildByName("UObjectsContainer");
            GameObject dyn = cont.GetChildByName("DynamicZ");

            var objs = dyn.GetAllChilds();
            foreach (GameObject go in objs)
            {
                UObjDoorsAi da = go.GetComponent<UObjDoorsAi>();
                if (da != null && !String.IsNullOrEmpty(da.Tag))
                {
                    // Enum.Parse throws when a Tag is not an Areas name.
                    Areas areaT = (Areas)Enum.Parse(typeof(Areas), da.Tag);
                    if (!Passes.ContainsKey(areaT))
                        Passes.Add(areaT, da);
                }
            }
        }

        private static void LockPass(bool act = true, params Areas[] areas)
        {
        }

        public static void SetCallInAreas(params Areas[] area)
        {
            _callInAreas = area;
        }

        public static Areas[] GetCallInAreas()
        {
            return _callInAreas;
        }

        /// <summary>
        /// Выполняет действие с определённой областью.
        /// </summary>
        /// <param name="act">Действие (лочить, выгнать, позвать...), тип AreaActions.</param>
        /// <param name="areas">Области, тип Areas.</param>
        public static void AreaAction(AreaActions act, params Areas[] areas)
        {
            // areas[0] is read here, so calling with no areas throws before any action runs.
            Debug.Log("AreaAction " + act + " " + areas[0]);
            switch (act)
            {
                case AreaActions.CastOut:
                    LeaveArea(false, areas);
                    break;
                case AreaActions.CastOutAndNoTargetIn:
                    TargetController.LockAreaNodes(areas);
                    LeaveArea(false, areas);
                    break;
                case AreaActions.CastOutAndDisableArea:
                    TargetController.LockAreaNodes(areas);
                    LeaveArea(false, areas);
                    TargetController.DisableAreaNodes(areas);
                    LockPass(true, areas);
                    break;
                case AreaActions.CastOutWithoutPlayer:
                    LeaveArea(true, areas);
                    break;
                case AreaActions.CastOutAndMaskedArea:
                    LeaveArea(false, areas);
                    TargetController.MaskedAreaNodes(areas);
                    break;

                case AreaActions.CallIn:
                    isCorrectCount = true;
                    CallInArea(areas);
                    break;
                case AreaActions.CallAllIn:
                    isCorrectCount = false;
                    UnlockAreas(true, areas);
                    CallInArea(areas);
                    break;
                case AreaActions.CallAllInAndLock:
                    isCorrectCount = false;
                    // Closing all other areas for respawn
                    LockAreas(AreasExpect(areas));

                    // The complement locked above includes All and every other area not listed,
                    // and the listed areas are opened after that.
                    UnlockAreas(true, areas);
                    CallInArea(areas);
                    break;

                case AreaActions.Unlock:
                    UnlockAreas(false, areas);
                    break;
                case AreaActions.UnlockDisabled:
                    UnlockAreas(true, areas);
                    break;
            }

            // Clears the one-shot filters so the next action sees every NPC again with no count
            // limit.
            SetClipNamePart(null);
            SetMaxNpcCount(0);
        }

        /// <summary>
        /// Keeps NPCs that are not cops, creatures, static, drunk-asleep, dead, special, calling
        /// cops or the player, and whose clip name starts with clipNamePart.
        /// </summary>
        private static List<NpcBase> FilterNpc(List<NpcBase> list, bool noPlayer = false)
        {
            List<NpcBase> res = new List<NpcBase>();
            List<NpcBase> all = new List<NpcBase>();

            if (noPlayer)
                all = list.Where(e => !e.StatusData.IsCop)
                    .Where(r => !r.StatusData.IsCreature)
                    .Where(q => !q.StatusData.IsStatic)
                    .Where(q => !q.StatusData.IsDrunkSleep)
                    .Where(d => !d.StatusData.IsDead)
                    .Where(c => !c.StatusData.IsSpecial)
                    .Where(a => !a.StatusData.IsCallingCops)
                    .Where(s => s.ClipNameStartsWith(clipNamePart))
                    .Where(t => !t.StatusData.IsPlayer)
                    .ToList();
            else
                all = list.Where(e => !e.StatusData.IsCop)
                    .Where(r => !r.StatusData.IsCreature)
                    .Where(d => !d.StatusData.IsDead)
                    .Where(q => !q.StatusData.IsDrunkSleep)
                    .Where(c => !c.StatusData.IsSpecial)
                    .Where(t => !t.StatusData.IsPlayer)
                    .Where(a => !a.StatusData.IsCallingCops)
                    .Where(s => s.ClipNameStartsWith(clipNamePart))
                    .Where(q => !q.StatusData.IsStatic)
                    .ToList();

            // With maxNpcCount above zero, only the first that many eligible NPCs in list order
            // are kept; for example a limit of 3 with 5 eligible keeps the first 3. Zero or a
            // negative limit keeps them all.
            int i = 0;
	        if (maxNpcCount > 0)
	        {
	            foreach (NpcBase npc in all)
	            {
	                if (i < maxNpcCount)
	                {
	                    res.Add(npc);
	                    i++;
	                }
	            }
	        }
            else
                res = all;

            return res;
        }

        /// <summary>
        /// Returns every Areas value except the ones given, including All and the last member Me.
        /// </summary>
        private static Areas[] AreasExpect(params Areas[] areas)
        {
            var allAreas = (Areas[])Enum.GetValues(typeof(Areas));

            return allAreas.Except(areas).ToArray();
        }

        /// <summary>
        /// Starts GoOutBeh on each filtered NPC that is in the areas or targets them.
        /// </summary>
        private static void LeaveArea(bool noPlayer = false, params Areas[] areas)
        {
            var npcs = FilterNpc(GetNpcsInAreas(areas), noPlayer);

            if (npcs.Count != 0)
                npcs.ForEach(e => BehaviourController.LoadAndRunTree(e.BaseAiComp, GoOutBeh));
        }

        /// <summary>
        /// Locks the area nodes first and then starts GoOutBeh on the filtered NPCs found there.
        /// </summary>
        public static void LockAreas(params Areas[] areas)
        {
            // Запрещаем нодам реагировать
            TargetController.LockAreaNodes(areas);

            // Выгоняем НПС
            var npcs = FilterNpc(GetNpcsInAreas(areas));
            if (npcs.Count != 0)
                npcs.ForEach(e => BehaviourController.LoadAndRunTree(e.BaseAiComp, GoOutBeh));
        }

        /// <summary>
        /// Records the areas for GetCallInAreas and only picks NPCs that are not already inside one
        /// of them.
        /// </summary>
        private static void CallInArea(params Areas[] areas)
        {
            SetCallInAreas(areas);

            // In this mode every eligible NPC outside the areas is sent in, so the count is not
            // limited by free nodes.
            if (!isCorrectCount)
            {
                var npcs = FilterNpc(Assets.Scripts.Controllers.Npc.NpcController.GetNpcList(), true).Where(e => !areas.Contains(e.GetArea())).ToList();

                npcs.ForEach(e => BehaviourController.LoadAndRunTree(e.BaseAiComp, GoInBeh));
            }
            else
            {
                // Since isCorrectCount is true here, !isCorrectCount passes false as noPlayer.
                var npcs = FilterNpc(Assets.Scripts.Controllers.Npc.NpcController.GetNpcList(), !isCorrectCount).Where(e => !areas.Contains(e.GetArea())).ToList();

                var nodesU = TargetController.GetUnbusyTargetsList().Where(e => areas.Contains(e.Location));

                // Runs GoInBeh once per unbusy node in the areas, each time on an NPC picked at
                // random from the whole list. The same NPC can be picked more than once; for
                // example 4 free nodes and 2 NPCs make 4 calls spread over those 2.
                if (npcs.Count > 0 && nodesU.Count() > 0)
                    nodesU.ToList().ForEach(e => BehaviourController.LoadAndRunTree(npcs[UnityEngine.Random.Range(0, npcs.Count)].BaseAiComp, GoInBeh));
            }
        }

        /// <summary>
        /// When the first area is All, every Areas value is used instead. Nodes are unlocked,
        /// disabled nodes are re-enabled only when asked, and then a pathfinding rescan is
        /// requested.
        /// </summary>
        public static void UnlockAreas(bool enableDisabled, params Areas[] areas)
        {
            // areas[0] is read here, so an empty array throws.
            if (areas[0] == Areas.All)
                areas = (Areas[]) Enum.GetValues(typeof (Areas));

            // Open closed passes
            LockPass(false, areas);

            // Allow nodes to react again
            TargetController.UnlockAreaNodes(areas);

            if (enableDisabled)
            {
                // Enable disabled nodes
                TargetController.EnableAreaNodes(areas);
            }

            // Requested on every unlock, whether or not nodes were re-enabled.
            TargetController.NeedRescanAstar();
        }

        /// <summary>
        /// Clears the zone cache and the host, so the next query runs GetZones and Init again.
        /// Destruct below does the same from static code.
        /// </summary>
        public void OnDestract()
        {
            areaZones.Clear();
            _host = null;
        }

        internal static void Destruct()
        {
            areaZones.Clear();
            _host = null;
        }

        /// <summary>
        /// Read by FilterNpc as the prefix an NPC's clip name must start with; AreaAction sets it
        /// back to null after each action.
        /// </summary>
        public static void SetClipNamePart(string namePart)
        {
            clipNamePart = namePart;
        }

        /// <summary>
        /// Cap for FilterNpc; AreaAction sets it back to 0, meaning no cap, after each action.
        /// </summary>
        public static void SetMaxNpcCount(int count)
        {
            maxNpcCount = count;
        }

        /// <summary>
        /// Only these three areas count as water; Halloween_Operating is locked but is not water.
        /// </summary>
        public static bool IsWater(Areas areaThis)
        {
            return areaThis == Areas.Roof_Pool 
                || areaThis == Areas.Sawmill_Water 
                || areaThis == Areas.Vegas_Pool;
        }
    }
}
