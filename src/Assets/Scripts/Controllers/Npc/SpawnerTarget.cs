/*
 * A scene component that holds the settings for one spawn target. ActivateSpawnCycle has
 * SpawnerConverterController turn the component itself into spawn data, then has TargetController
 * build one target from that data, and returns it in a one-element list.
 */
using System.Collections.Generic;
using Assets.Scripts.Npc;
using Assets.Scripts.Workshop.LevelManagement;
using BehaviorDesigner.Runtime;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Assets.Scripts.Controllers.Npc
{
    public class SpawnerTarget : MonoBehaviour 
    {
        public bool IsBusy = false;
        public bool Locked;
        public string Name = "Node";
        public string NameType = "N/A";
        public string Path = "SimpleTarget";
        public bool Occupied = false;
        public bool CanBecomeBusy = true;
        public bool RespawnOnAwake = true;
        public bool IsVisible = true;
        public Transform TeleportDestination;
        public ExternalBehaviorTree BehTree;
        public string CustomBehaviour = string.Empty;

        public List<TargetMono> ActivateSpawnCycle(bool processName)
        {
            var data = new List<TargetMono>
            {
                CreateTargetObject(processName)
            };

            return data;
        }

        private TargetMono CreateTargetObject(bool processName)
        {
            // The converter reads this component's public fields, so any field values changed
            // before this call show up in the created target.
            var targetGo = TargetController.CreateTarget(SpawnerConverterController.ConvertTargetToData(this), processName);

            return targetGo;
        }

        public void Destruct()
        {

        }
    }
}
