using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Npc;
using Assets.Scripts.Workshop.LevelManagement;
using BehaviorDesigner.Runtime;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
    /// <summary>
    /// A target node that NPCs walk to. An NPC takes it with SetNpc (it becomes busy when it can)
    /// and gives it back with ReleaseNpc; locked nodes are kept from new NPCs. A node may carry a
    /// behaviour tree for the NPC that reaches it and a teleport destination.
    /// </summary>
    public class TargetMono : MonoBehaviour
    {
        public bool IsBusy;
        public bool Locked;
        public bool Occupied;
        public bool CanBecomeBusy = true;
        public bool IsMasked;
        public Transform TeleportDestination;
        public ExternalBehavior BehTree;
        public AreaManager.Areas Location;
        public NpcBase CurrentNpc;

        private TargetSpawnerData _targetSpawnerData = new TargetSpawnerData();

        public bool IsOccupied
        {
            get { return Occupied; }
        }

        public TargetSpawnerData GetTargetSpawnerData()
        {
            return _targetSpawnerData;
        }

        public void SetTargetSpawnerData(TargetSpawnerData data)
        {
            _targetSpawnerData = data;
        }

        public void SetLabel(string label)
        {
            gameObject.name = label;
        }

        /// <summary>
        /// The NPC now heads for this node; it is busy from now on if it can become busy.
        /// </summary>
        public void SetNpc(NpcBase npc)
        {
            CurrentNpc = npc;
            if (CanBecomeBusy)
            {
                IsBusy = true;
            }
        }

        /// <summary>
        /// Frees the node if it belongs to this NPC.
        /// </summary>
        public void ReleaseNpc(NpcBase npc)
        {
            if (CurrentNpc != npc)
            {
                return;
            }
            CurrentNpc = null;
            IsBusy = false;
            Occupied = false;
        }

        /// <summary>
        /// Records that the node is masked (walled off by a trap, or its area masked). Only recorded:
        /// nothing keeps NPCs from a masked node.
        /// </summary>
        public void Masked(bool state)
        {
            IsMasked = state;
        }

        public void SetActive(bool state)
        {
            gameObject.SetActive(state);
        }

        public void Destruct()
        {
            CurrentNpc = null;
            Destroy(gameObject);
        }
    }
}
