/*
 * Copies the settings of scene targets, NPC spawners and object spawners into plain data objects
 * when a workshop level is saved, and writes saved data back onto newly created components when it
 * loads. Each Convert method reads a live component plus its transform position into a new data
 * object; each matching Apply method writes those fields back and moves the component. Arrays,
 * lists and constructor data are copied rather than shared, so later edits to a spawner and to its
 * saved data stay apart. Behaviour trees are stored only as asset names and turned back into
 * assets by LoadBehaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Npc;
using BehaviorDesigner.Runtime;
using UnityEngine;

namespace Assets.Scripts.Workshop.LevelManagement
{
    /// <summary>
    /// Turns spawners and targets into the data that a workshop level saves, and applies saved
    /// data back onto newly created spawners and targets. Behaviour trees travel by name, loaded
    /// from Resources/BehaviorScripts.
    /// </summary>
    public static class SpawnerConverterController
    {
        /// <summary>
        /// Prefix for Resources paths: a tree named "Patrol" is loaded from
        /// "BehaviorScripts/Patrol".
        /// </summary>
        private const string BehaviourDir = "BehaviorScripts/";

        public static TargetSpawnerData ConvertTargetToData(SpawnerTarget src)
        {
            // An assigned tree is saved by its asset name; with no tree, the target's
            // CustomBehaviour string is kept instead. FrameCreated is not set here, so the result
            // holds 0.
            return new TargetSpawnerData
            {
                Name = src.Name,
                NameType = src.NameType,
                Path = src.Path,
                IsBusy = src.IsBusy,
                Locked = src.Locked,
                Occupied = src.Occupied,
                CanBecomeBusy = src.CanBecomeBusy,
                RespawnOnAwake = src.RespawnOnAwake,
                IsVisible = src.IsVisible,
                CustomBehaviour = src.BehTree != null ? src.BehTree.name : src.CustomBehaviour,
                Position = src.transform.position
            };
        }

        /// <summary>
        /// Sets the target up from the data; the target keeps its own copy of the data.
        /// </summary>
        public static void ApplyTargetSpawnerData(TargetSpawnerData data, TargetMono target)
        {
            // FrameCreated is carried over here, unlike in ConvertTargetToData, so a reloaded node
            // keeps its creation frame.
            var copy = new TargetSpawnerData
            {
                Name = data.Name,
                NameType = data.NameType,
                Path = data.Path,
                IsBusy = data.IsBusy,
                Locked = data.Locked,
                Occupied = data.Occupied,
                CanBecomeBusy = data.CanBecomeBusy,
                RespawnOnAwake = data.RespawnOnAwake,
                IsVisible = data.IsVisible,
                CustomBehaviour = data.CustomBehaviour,
                Position = data.Position,
                FrameCreated = data.FrameCreated
            };
            target.SetTargetSpawnerData(copy);
            // The flags go both into the stored copy and onto the target itself, because they are
            // separate values on the target.
            target.IsBusy = data.IsBusy;
            target.Locked = data.Locked;
            target.Occupied = data.Occupied;
            target.CanBecomeBusy = data.CanBecomeBusy;
            // An empty name or an asset missing from Resources leaves the target with no tree, and
            // replaces any tree it had.
            target.BehTree = LoadBehaviour(data.CustomBehaviour);
            target.gameObject.name = data.Name;
            target.transform.position = data.Position;
            // A target saved with IsVisible false comes back as an inactive GameObject.
            target.gameObject.SetActive(data.IsVisible);
        }

        /// <summary>
        /// A missing tree is saved as an empty string, which ApplyNpcSpawnerData skips on load.
        /// OnCompleteTracks is stored as the enum member's name.
        /// </summary>
        public static NpcSpawnerData ConvertSpawnerNpc(SpawnerNpc src)
        {
            return new NpcSpawnerData
            {
                Name = src.Name,
                SpawnCycles = src.SpawnCycles,
                SpawnArea = src.SpawnArea,
                Pathes = src.Pathes.ToArray(),
                ObjFixedAngleVal = src.ObjFixedAngleVal,
                ObjFixedAngle = src.ObjFixedAngle,
                RespawnOnAwake = src.RespawnOnAwake,
                NpcAiType = src.NpcAiType,
                MaxNpcCount = src.MaxNpcCount,
                DepthMod = src.DepthMod,
                TrackIdList = new List<int>(src.TrackIdList),
                OnCompleteTracks = src.OnCompleteTracks.ToString(),
                StartBehaviour = src.StartBehaviour != null ? src.StartBehaviour.name : string.Empty,
                DefaultBehaviour = src.DefaultBehaviour != null ? src.DefaultBehaviour.name : string.Empty,
                Position = src.transform.position
            };
        }

        public static void ApplyNpcSpawnerData(NpcSpawnerData data, SpawnerNpc spawner)
        {
            spawner.Name = data.Name;
            spawner.gameObject.name = data.Name;
            spawner.SpawnCycles = data.SpawnCycles;
            spawner.SpawnArea = data.SpawnArea;
            spawner.Pathes = data.Pathes.ToArray();
            spawner.ObjFixedAngleVal = data.ObjFixedAngleVal;
            spawner.ObjFixedAngle = data.ObjFixedAngle;
            spawner.RespawnOnAwake = data.RespawnOnAwake;
            spawner.NpcAiType = data.NpcAiType;
            spawner.MaxNpcCount = data.MaxNpcCount;
            spawner.DepthMod = data.DepthMod;
            spawner.TrackIdList = new List<int>(data.TrackIdList);
            // With an empty name the spawner keeps its current value. Enum.Parse is case-sensitive
            // and throws ArgumentException for a name that is not a member.
            if (!string.IsNullOrEmpty(data.OnCompleteTracks))
            {
                spawner.OnCompleteTracks = (WorkshopEditItemData.OnCompleteTracksE)Enum.Parse(
                    typeof(WorkshopEditItemData.OnCompleteTracksE), data.OnCompleteTracks);
            }
            // Unlike a target's tree, an empty name here leaves the spawner's existing tree in
            // place. A name that is not found in Resources still sets the tree to null.
            if (!string.IsNullOrEmpty(data.StartBehaviour))
            {
                spawner.StartBehaviour = LoadBehaviour(data.StartBehaviour);
            }
            if (!string.IsNullOrEmpty(data.DefaultBehaviour))
            {
                spawner.DefaultBehaviour = LoadBehaviour(data.DefaultBehaviour);
            }
            spawner.transform.position = data.Position;
        }

        /// <summary>
        /// Only the spawner's settings are read here. The constructor data is copied, so the saved
        /// object does not share it with the live spawner.
        /// </summary>
        public static UObjectSpawnerData ConvertSpawnerObject(SpawnerObject src)
        {
            return new UObjectSpawnerData
            {
                Name = src.Name,
                SpawnCycles = src.SpawnCycles,
                Pathes = src.Pathes.ToArray(),
                SpawnArea = src.SpawnArea,
                ObjAngle = src.ObjAngle,
                StaticZCoord = src.StaticZCoord,
                SpawnLimit = src.SpawnLimit,
                DynamicZ = src.DynamicZ,
                TileDimensions = src.TileDimensions,
                IsFlipped = src.IsFlipped,
                RespawnOnAwake = src.RespawnOnAwake,
                DepthLimits = src.DepthLimits,
                Depth = src.Depth,
                AiType = src.AiType,
                RequiredItem = src.RequiredItem,
                SpawnedItem = src.SpawnedItem,
                ConstuctData = CopyConstructorData(src.ConstructorData),
                Position = src.transform.position
            };
        }

        /// <summary>
        /// Mirrors ConvertSpawnerObject field for field. data.ConstuctData must not be null,
        /// because CopyConstructorData reads its fields.
        /// </summary>
        public static void ApplyUobjectSpawnerData(UObjectSpawnerData data, SpawnerObject spawner)
        {
            spawner.Name = data.Name;
            spawner.gameObject.name = data.Name;
            spawner.SpawnCycles = data.SpawnCycles;
            spawner.Pathes = data.Pathes.ToArray();
            spawner.SpawnArea = data.SpawnArea;
            spawner.ObjAngle = data.ObjAngle;
            spawner.StaticZCoord = data.StaticZCoord;
            spawner.SpawnLimit = data.SpawnLimit;
            spawner.DynamicZ = data.DynamicZ;
            spawner.TileDimensions = data.TileDimensions;
            spawner.IsFlipped = data.IsFlipped;
            spawner.RespawnOnAwake = data.RespawnOnAwake;
            spawner.DepthLimits = data.DepthLimits;
            spawner.Depth = data.Depth;
            spawner.AiType = data.AiType;
            spawner.RequiredItem = data.RequiredItem;
            spawner.SpawnedItem = data.SpawnedItem;
            spawner.ConstructorData = CopyConstructorData(data.ConstuctData);
            spawner.transform.position = data.Position;
        }

        /// <summary>
        /// Every field here is a struct, an enum or a bool, so the new object shares nothing with
        /// src.
        /// </summary>
        private static UObjectContructorData CopyConstructorData(UObjectContructorData src)
        {
            return new UObjectContructorData
            {
                Dimensions = src.Dimensions,
                FlipX = src.FlipX,
                FlipY = src.FlipY,
                IsWall = src.IsWall,
                WallDirection = src.WallDirection,
                Anchor = src.Anchor
            };
        }

        /// <summary>
        /// Returns null for a null or empty name without touching Resources. The cast with as also
        /// gives null, instead of throwing, when the asset is missing or is not an
        /// ExternalBehavior.
        /// </summary>
        private static ExternalBehavior LoadBehaviour(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            return Resources.Load(BehaviourDir + name) as ExternalBehavior;
        }
    }
}
