/*
 * Spawns NPCs from a list of prefab paths around the spawner's position and keeps their workshop
 * settings. Start caches each path in NpcController's NPC cache; ActivateSpawn runs Start if
 * needed, then, cycle by cycle, builds one NPC per path through CreateNpc until MaxNpcCount is
 * reached. Track ids, the on-complete action and labels are mirrored into the NpcSpawnerData
 * assigned at creation, and the workshop layer is built on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.LevelManagement;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;


namespace Assets.Scripts.Controllers.Npc
{
    public class SpawnerNpc : MonoBehaviour
    {
        public string Name = "Spawner";
        public int SpawnCycles = 1;
        public Vector2 SpawnArea = Vector2.one*10;
        public string[] Pathes = new string[1];
        public int ObjFixedAngleVal = 0;
        public bool ObjFixedAngle = true;
        public bool RespawnOnAwake = true;
        public NpcAiController.NpcAiTypeE NpcAiType = NpcAiController.NpcAiTypeE.Normal;
        /// <summary>
        /// Zero or less means no limit; the counter it is checked against persists across
        /// ActivateSpawn calls.
        /// </summary>
        public int MaxNpcCount;
        public List<int> TrackIdList = new List<int>();
        
        public WorkshopEditItemData.OnCompleteTracksE OnCompleteTracks;
        private NpcSpawnerData _npcSpawnerData = new NpcSpawnerData();
        private WorkshopNpcLayer _wsLayer = new WorkshopNpcLayer();
        public WorkshopNpcLayer WsLayer
        {
            get
            {
                // The layer is initialized against this GameObject the first time it is read.
                if (!_wsLayer.IsInit())
                {
                    _wsLayer.Init(gameObject);
                }
                return _wsLayer;
            }    
        }

        public float DepthMod;

        /// <summary>
        /// Index into Pathes for the NPC that CreateNpc builds; reset to 0 at the start of every
        /// cycle.
        /// </summary>
        private int _spawnTypeCount;
        private int spawnedNpcCount;
        private bool _isInited;
        
        public BehaviorDesigner.Runtime.ExternalBehavior StartBehaviour;
        public BehaviorDesigner.Runtime.ExternalBehavior DefaultBehaviour;


        public NpcSpawnerData GetSpawnerData()
        {
            return _npcSpawnerData;
        }

        public void SetSpawnerData(NpcSpawnerData spawnData)
        {
            _npcSpawnerData = spawnData;
        }

        void Start()
        {
            // The _isInited guard fills the cache once, whether Unity calls Start first or
            // ActivateSpawn does.
            if (_isInited)
                return;
            
            for (int i = 0; i < Pathes.Count(); i++)
            {
                NpcController.AddToNpcCacheDict(Pathes[i]);
            }
            _isInited = true;
        }
        public List<NpcBase> ActivateSpawn()
        {
            if (!_isInited)
                Start();
            
            var npcList = new List<NpcBase>();

            Random.seed = GameController.Instance.GetCurrentGameSeed();
            
            if (Pathes != null && Pathes.Length > 0)
            {
                for (int i = 0; i < SpawnCycles; i++)
                {
                    _spawnTypeCount = 0;
                    for (int j = 0; j < Pathes.Length; j++)
                    {
                        // Example: with 2 paths, 3 cycles and MaxNpcCount 4, the first two cycles
                        // spawn paths 0, 1, 0, 1 and the third breaks at once; the counter rises
                        // even when CreateNpc returns null, so failed attempts count toward the
                        // limit.
                        if (MaxNpcCount > 0 && spawnedNpcCount >= MaxNpcCount)
                            break;

                        var npc = CreateNpc();

                        if (npc != null)
                            npcList.Add(npc);

                        _spawnTypeCount++;

                        spawnedNpcCount++;
                    }
                }
            }
            return npcList;
        }

        private NpcBase CreateNpc()
        {
            GameObject npcObj = null;

            // Returns null without spawning when the path is not in the cache.
            NpcController.GetNpcCacheDict().TryGetValue(Pathes[_spawnTypeCount], out npcObj);

            if (npcObj == null)
                return null;

            // With tracks assigned, both behaviours are replaced by one loaded from Resources: the
            // patrol behaviour for Security, SpecialAgent and SWAT, the default track behaviour
            // otherwise, and this also overwrites the values for later spawns.
            if (TrackIdList.Count > 0 )
            {
                if (NpcAiType == NpcAiController.NpcAiTypeE.Security  ||
                    NpcAiType == NpcAiController.NpcAiTypeE.SpecialAgent  ||
                    NpcAiType == NpcAiController.NpcAiTypeE.SWAT )
                {
                    DefaultBehaviour = (BehaviorDesigner.Runtime.ExternalBehavior)Resources.Load("BehaviorScripts/SecurityTrackPatrul");
                }
                else 
                {
                    DefaultBehaviour = (BehaviorDesigner.Runtime.ExternalBehavior)Resources.Load("BehaviorScripts/TrackDefault");
                }

                StartBehaviour = DefaultBehaviour;
                
            }

            // Float Random.Range includes both ends, so SpawnArea (10, 10) places the NPC anywhere
            // in a 20 by 20 box centred on the spawner, at the spawner's own z.
            var npc = NpcController.CreateNpc(new Vector3(transform.position.x + Random.Range(-SpawnArea.x, SpawnArea.x),
                         transform.position.y + Random.Range(-SpawnArea.y, SpawnArea.y), transform.position.z), npcObj, NpcAiType, StartBehaviour,  DefaultBehaviour);

            if (npc == null)
                return null;

            npc.TrackIdList = TrackIdList;
            npc.OnCompleteTracks = OnCompleteTracks;
            npc.CurrTrack = 0;
            npc.CurrNodeInTrack = 0;

            npc.SpawnedSource = gameObject;

            npc.SetNpcFixedAngle(ObjFixedAngleVal, ObjFixedAngle);

            // Appends the path index, so the NPC from path 2 gets a 2 added to its clip name.
            npc.GetNpcCompsData().Clip.name += _spawnTypeCount;

            npc.StatusData.IsVampire = GameController.CurrentPlayerType == NpcStatusData.PlayerTypeE.Hellsing;

            // Shifts the face's local z by DepthMod; zero leaves depth untouched.
            if (DepthMod != 0)
            {
                GOManager.SetZ(npc.Face.gameObject, npc.Face.gameObject.transform.localPosition.z + DepthMod, true);
            }


            GameController.Instance.MainScreenScore.UpdateNpcCount();

            return npc;
        }

        public void ShowWsLayer(bool state)
        {
            WsLayer.SetActive(state);
        }
        
        public void AddNewTrack(int trackId)
        {
            TrackIdList.Add(trackId);
            // Reassigning the data's list after each edit keeps GetSpawnerData reporting the
            // current track ids.
            _npcSpawnerData.TrackIdList = TrackIdList;
        }

        public void RemoveTrackId(int id)
        {
            TrackIdList.RemoveAll(e=>e == id);
            _npcSpawnerData.TrackIdList = TrackIdList;
        }
        public bool IsExistsTrackId(int id)
        {
            return TrackIdList.Exists(e=>e == id);
        }

        public void SetOncompleteTrack(WorkshopEditItemData.OnCompleteTracksE onCompleteTracks)
        {
            OnCompleteTracks = onCompleteTracks;
            // The data keeps the enum's name as a string.
            _npcSpawnerData.OnCompleteTracks = onCompleteTracks.ToString();

        }

        public void SetTrackIdList(List<int> idList)
        {
            TrackIdList.Clear();
            TrackIdList.AddRange(idList);
            _npcSpawnerData.TrackIdList = TrackIdList;
        }

        public void RemoveAllTracks()
        {
            TrackIdList.Clear();
        }

        public List<int> GetTrackIdList()
        {
            return TrackIdList;
        }

        public void SetLabel(string label)
        {
            // The GameObject gets the plain label, which SpawnerController's name lookups match;
            // only the workshop layer in edit mode shows a count, so label Guard with 3 paths
            // displays Guard x3.
            gameObject.name = label;
            Name = label;

            if (GameController.Instance.IsWorkshop && !GameController.Instance.IsWorkshopPlayMode)
            {
                if (Pathes.Length > 1)
                {
                    label = label + " x" + Pathes.Length;
                }
            
                WsLayer.SetLabel(label);
            }
            
        }
        public void SetColor(Color color)
        {
            WsLayer.SetColor(color);
        }

        public GameObject GetRendererObject()
        {
            return WsLayer.GetRendererObject();
        }

       

    }
}
