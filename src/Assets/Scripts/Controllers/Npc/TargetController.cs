/*
 * Keeps one shared list of TargetMono nodes under the level's A* "RoomNodesParent" object and lets
 * other code create, find, reserve, lock, hide and remove them. Init must run first: it finds the
 * container and AstarPath component, fills the list from the hierarchy and registers
 * RescanAstarHandler with the frame manager. Methods that change which nodes exist or are active
 * only set the static needRescanAstar flag, and the handler then runs one A* scan on its next
 * call, so several changes in one frame cost a single scan. The same handler counts calls and
 * periodically flips the numbered labels made for generated "P" points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.LevelManagement;
using App.View;
using UnityEngine;
using Random = UnityEngine.Random;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;
using FrameManager = Assets.Scripts.Core.FrameManager;

namespace Assets.Scripts.Controllers.Npc
{
    public class TargetController
    {
        /// <summary>
        /// The live node list; all lookups and counts read it, and RefreshTargets replaces it with
        /// a fresh list.
        /// </summary>
        private List<TargetMono> _targetsList = new List<TargetMono>();
        private GameObject _targetsContainer;
        private AstarPath _astarPath;
        /// <summary>
        /// Static while the rest of the state sits on the singleton; RescanAstarHandler consumes it
        /// and clears it.
        /// </summary>
        private static bool needRescanAstar = false;
        private TargetMono _targetSample;
        /// <summary>
        /// Next number for generated point names, so the first generated point is "P11"; Init
        /// resets it to 11.
        /// </summary>
        private int globalNextIdForTwitch = 11;
        /// <summary>
        /// Label objects made by CreateTargetPointsForTwitch, flipped on and off by
        /// TwitchPointCoinGOSwitcher.
        /// </summary>
        private List<GameObject> twitchPointList = new List<GameObject>();

        private static readonly TargetController _instance = new TargetController();

        public static TargetController Instance
        {
            get { return _instance; }
        }

        public static void Init()
        {
            GameObject root = GameObject.Find("AssetRoot");
            GameObject gameLevel = GameObjectManager.GOManager.GetChildByName(root, "Level");
            GameObject astarPath = GameObjectManager.GOManager.GetChildByName(gameLevel, "Astar");

            // Every later method relies on this container and on _astarPath, so none of them work
            // before Init.
            _instance._targetsContainer = GameObjectManager.GOManager.GetChildByName(astarPath, "RoomNodesParent");
            _instance._astarPath = astarPath.GetComponent<AstarPath>();

            _instance.counter = 0;
            _instance.globalNextIdForTwitch = 11;

            RefreshTargets();

            // Registered whether or not a rescan is pending; AddNormal keeps a single entry.
            FrameManager.FrameCreator.AddNormal(RescanAstarHandler, 0);
        }

        public static void RescanAstar()
        {
            _instance._astarPath.Scan();
        }

        public static TargetMono CreateTarget(TargetSpawnerData data, bool processName = false)
        {
            // The prefab is chosen by data.Path under Resources/Targets, and the new node joins
            // the list before its data is applied.
            TargetMono targetMono =
                GameObjectManager.GOManager.LoadFromResources("Targets/" + data.Path).GetComponent<TargetMono>();
            _instance._targetsList.Add(targetMono);
            SpawnerConverterController.ApplyTargetSpawnerData(data, targetMono);

            string nodeName = data.Name;
            // With processName, the first node of a NameType keeps data.Name and stores count 1;
            // the next one of type "Room" gets count 2 and is named "Room 2", then "Room 3".
            if (processName)
            {
                if (WorkshopController.Instance.NodeCacheDict.ContainsKey(data.NameType))
                {
                    WorkshopController.Instance.NodeCacheDict[data.NameType]++;
                    nodeName = data.NameType + " " + WorkshopController.Instance.NodeCacheDict[data.NameType];
                }
                else
                {
                    WorkshopController.Instance.NodeCacheDict.Add(data.NameType, 1);
                }

                targetMono.GetTargetSpawnerData().Name = nodeName;
                targetMono.SetLabel(nodeName);
            }

            // Records the frame of creation; the node is parented to the container without a
            // rescan flag, so callers that need fresh pathing call NeedRescanAstar.
            targetMono.GetTargetSpawnerData().FrameCreated = Time.frameCount;
            GameObjectManager.GOManager.SetParent(_instance._targetsContainer, targetMono.gameObject, false);

            return targetMono;
        }

        public static void IterateNodesAndCreateForTwitch()
        {
            List<TargetMono> tmpList = new List<TargetMono>();

            int i = 0;

            // i counts up to 12 and then resets to 0, so a point is made for list items 12, 24, 36
            // and so on (indices 11, 23, 35).
            foreach (TargetMono targetMono in _instance._targetsList)
            {
                i++;
                if (i >= 12)
                {
                    i = 0;
                    CreateTargetPointsForTwitch(tmpList, targetMono);
                }
            }
            Debug.Log("IterateNodesAndCreateForTwitch = " + tmpList.Count);
            // New points are gathered in tmpList and appended only after the loop, because adding
            // to _targetsList during its foreach would throw.
            foreach (TargetMono mono in tmpList)
            {
                _instance._targetsList.Add(mono);
            }

            needRescanAstar = true;
        }

        private static void CreateTargetPointsForTwitch(List<TargetMono> list, TargetMono targetMono)
        {
            Debug.Log("CreateTargetPointsForTwitch");

            TargetSpawnerData data = new TargetSpawnerData();
            data.Position = targetMono.gameObject.transform.position;
            // Names run P11, P12, … across calls, since the counter is not reset here.
            data.Name = "P" + _instance.globalNextIdForTwitch;

            _instance.globalNextIdForTwitch++;

            TargetMono newTargetMono =
                GameObjectManager.GOManager.LoadFromResources("Targets/" + data.Path).GetComponent<TargetMono>();
            // Added to the caller's list, not to _targetsList, so the caller decides when the node
            // becomes visible to lookups.
            list.Add(newTargetMono);
            SpawnerConverterController.ApplyTargetSpawnerData(data, newTargetMono);
            newTargetMono.GetTargetSpawnerData().Name = data.Name;
            newTargetMono.SetLabel(data.Name);
            GameObjectManager.GOManager.SetParent(_instance._targetsContainer, newTargetMono.gameObject, false);

            //Текст с указанием номера точки
            GameObject textObj = GameObjectManager.GOManager.LoadFromResources("Stuff/TSNodePoint");
            GameObjectManager.GOManager.SetParent(newTargetMono.gameObject, textObj, true);
            // The number label sits at the node's position with a local z of -10.
            GameObjectManager.GOManager.SetPosition(textObj, new Vector3(0f, 0f, -10), true);
            TKText text = new TKText(textObj);
            text.SetText(data.Name, false, new Color());
            _instance.twitchPointList.Add(textObj);
        }

        public static void SetTargetNpc(TargetMono target, NpcBase npc)
        {
            if (target != null)
            {
                // Releases the NPC's current target before binding the new one, so an NPC holds at
                // most one target through this path; a null target changes nothing.
                ReleaseTarget(npc, npc.GetCurrentTarget());
                npc.SetPathTarget(target);
                target.SetNpc(npc);
            }
        }

        public static TargetMono GetTargetFromObject(GameObject obj)
        {
            TargetMono targetMono = obj.GetComponent<TargetMono>();
            return targetMono;
        }

        public static TargetMono GetTargetByLabel(string label)
        {
            List<TargetMono> tempList = new List<TargetMono>();
            foreach (TargetMono targetMono in _instance._targetsList)
            {
                if (targetMono.name == label)
                {
                    tempList.Add(targetMono);
                }
            }

            if (tempList.Count == 0) return null;
            return tempList[Random.Range(0, tempList.Count)];
        }

        public static List<TargetMono> GetTargetListByLabel(string label)
        {
            List<TargetMono> returnList = new List<TargetMono>();
            foreach (TargetMono targetMono in _instance._targetsList)
            {
                if (targetMono.name.Contains(label))
                {
                    returnList.Add(targetMono);
                }
            }

            if (returnList.Count == 0) return null;
            return returnList;
        }

        public static void RemoveTarget(TargetMono target)
        {
            if (target == null || target.gameObject == null) return;
            RemoveTarget(target.gameObject);
        }

        public static void RemoveTarget(GameObject obj)
        {
            if (obj == null || _instance == null) return;
            // Matches by instance ID, so only objects present in the list are destroyed and flag a
            // rescan; other objects are left alone.
            TargetMono target =
                _instance._targetsList.FirstOrDefault(tar => tar.gameObject.GetInstanceID() == obj.GetInstanceID());
            if (target != null)
            {
                _instance._targetsList.Remove(target);
                target.Destruct();
                needRescanAstar = true;
            }
        }

        public static void ReleaseTarget(NpcBase npc, TargetMono target)
        {
            if (target != null && npc != null)
            {
                target.ReleaseNpc(npc);
            }
        }

        public static void RemoveTarget(string label)
        {
            // Iterates a copy because matching entries are removed from the live list inside the
            // loop; the rescan flag is set even if nothing matched.
            foreach (TargetMono targetMono in _instance._targetsList.ToList())
            {
                if (targetMono.name == label)
                {
                    _instance._targetsList.Remove(targetMono);
                    targetMono.Destruct();
                }
            }

            needRescanAstar = true;
        }

        public static void RefreshTargets()
        {
            // Rebuilds the list from the hierarchy, so nodes added to the list but not parented
            // under the container would drop out.
            _instance._targetsList.Clear();
            // Inactive targets are included, so targets disabled through SetActive(false) stay in
            // the list and can be enabled again.
            _instance._targetsList = _instance._targetsContainer.GetComponentsInChildren<TargetMono>(true).ToList();
            _instance._targetsList.ForEach(e =>
            {
                // Location is fixed here from the current position; later moves are not reflected
                // until the next refresh.
                e.Location = AreaManager.GetObjectArea(e.gameObject.transform.position);
            });
        }

        public static int GetAllTargetsCount()
        {
            return _instance._targetsList.Count;
        }

        /// <summary>
        /// A node counts as open only when it is neither busy nor locked, the same test
        /// GetUnbusyTargetsList uses.
        /// </summary>
        public static int GetOpenTargetsCount()
        {
            int count = 0;
            foreach (TargetMono targetMono in _instance._targetsList)
            {
                if (!targetMono.IsBusy && !targetMono.Locked)
                {
                    count++;
                }
            }
            return count;
        }

        public static List<TargetMono> GetAllTargets()
        {
            // Returns the live list, so callers that add or remove entries change the controller's
            // state directly.
            return _instance._targetsList;
        }

        /// <summary>
        /// Finds the first node, in list order, whose teleport destination lies in the given area;
        /// areas are compared by their enum names.
        /// </summary>
        public static TargetMono GetTeleportNodetoArea(AreaManager.Areas teleportDestination)
        {
            return _instance._targetsList.FirstOrDefault(node => node.TeleportDestination != null
                                                                   && AreaManager.GetObjectArea(node.TeleportDestination.position).ToString() == teleportDestination.ToString());
        }

        /// <summary>
        /// Unlike the method above, this tests the node's own stored Location, i.e. the area the
        /// teleport leaves from.
        /// </summary>
        public static TargetMono GetTeleportFromThisArea(AreaManager.Areas teleportDestination)
        {
            return _instance._targetsList.FirstOrDefault(node => node.TeleportDestination != null
                                                                   && node.Location.ToString() == teleportDestination.ToString());
        }

        /// <summary>
        /// Locking only hides nodes from the open and unbusy queries; it sets no rescan flag
        /// because nothing in the graph changes.
        /// </summary>
        public static void LockAreaNodes(params AreaManager.Areas[] loc)
        {
            foreach (TargetMono targetMono in _instance._targetsList.Where(node => loc.Contains(node.Location)))
            {
                targetMono.Locked = true;
            }
        }

        public static void UnlockAreaNodes(params AreaManager.Areas[] loc)
        {
            foreach (TargetMono targetMono in _instance._targetsList.Where(node => loc.Contains(node.Location)))
            {
                targetMono.Locked = false;
            }
        }

        /// <summary>
        /// Enable and disable of nodes change what the A* scan sees, so each of these calls flags a
        /// rescan.
        /// </summary>
        public static void DisableTargets(params TargetMono[] targets)
        {
            targets.ToList().ForEach(e =>
            {
                e.SetActive(false);
            });
            needRescanAstar = true;
        }

        public static void EnableTargets(params TargetMono[] targets)
        {
            targets.ToList().ForEach(e =>
            {
                e.SetActive(true);
            });
            needRescanAstar = true;
        }

        public static void DisableAreaNodes(params AreaManager.Areas[] loc)
        {
            foreach (TargetMono targetMono in _instance._targetsList.Where(node => loc.Contains(node.Location)))
            {
                targetMono.SetActive(false);
            }
            needRescanAstar = true;
        }

        public static void EnableAreaNodes(params AreaManager.Areas[] loc)
        {
            foreach (TargetMono targetMono in _instance._targetsList.Where(node => loc.Contains(node.Location)))
            {
                targetMono.SetActive(true);
            }
            needRescanAstar = true;
        }

        public static void MaskedAreaNodes(params AreaManager.Areas[] loc)
        {
            foreach (TargetMono targetMono in _instance._targetsList.Where(node => loc.Contains(node.Location)))
            {
                targetMono.Masked(true);
            }
            needRescanAstar = true;
        }

        /// <summary>
        /// Removes and destroys one node without setting the rescan flag.
        /// </summary>
        public static void DestructTarget(TargetMono target)
        {
            if (target == null) return;
            _instance._targetsList.Remove(target);
            target.Destruct();
        }

        /// <summary>
        /// Destructs every node first and only then clears the list, so the list is not changed
        /// while ForEach runs.
        /// </summary>
        public static void DestroyAllTarget()
        {
            _instance._targetsList.ForEach(e =>
            {
                e.Destruct();
            });
            _instance._targetsList.Clear();
        }

        public static List<TargetMono> GetUnbusyTargetsList()
        {
            List<TargetMono> returnList = new List<TargetMono>();
            foreach (TargetMono targetMono in _instance._targetsList)
            {
                if (!targetMono.IsBusy && !targetMono.Locked)
                    returnList.Add(targetMono);
            }
            return returnList;
        }

        /// <summary>
        /// Returns an empty list when no areas are passed, since no Location can match.
        /// </summary>
        public static List<TargetMono> GetUnbusyTargetsList(params AreaManager.Areas[] areas)
        {
            return _instance._targetsList.Where(target => !target.IsBusy && !target.Locked).Where(target => areas.Contains(target.Location)).ToList();
        }

        /// <summary>
        /// Call counter for RescanAstarHandler, used to time the label flips.
        /// </summary>
        private int counter;
        /// <summary>
        /// Scans at most once per call however many changes set the flag; the flag is cleared
        /// before scanning.
        /// </summary>
        public static void RescanAstarHandler()
        {
            if (needRescanAstar)
            {
                needRescanAstar = false;
                RescanAstar();
            }

            _instance.counter++;
            // 20 * 60 = 1200; the counter must exceed it, so labels flip on the 1201st call after
            // each reset.
            if (_instance.counter > 20 * 60)
            {
                _instance.counter = 0;
                TwitchPointCoinGOSwitcher();
            }
        }

        public static void NeedRescanAstar()
        {
            needRescanAstar = true;
        }

        private static void TwitchPointCoinGOSwitcher()
        {
            foreach (GameObject gameObject in Instance.twitchPointList)
            {
                // Skips labels whose objects have been destroyed, which Unity reports as null.
                if (gameObject == null)
                {
                    continue;
                }

                // Each call inverts every label's active state, so labels alternate between shown
                // and hidden.
                gameObject.SetActive(!gameObject.active);
            }
        }
    }
}
