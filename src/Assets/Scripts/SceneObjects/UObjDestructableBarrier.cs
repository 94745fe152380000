/*
 * Keeps a blocking collider active until enough living zombies gather near an anchor point. Init
 * schedules Use after a delay of 100, and Use enables the collider and starts CheckForDestruction
 * on a timer. Each check counts the living NPCs whose clip name contains "Zombie" within 50 units
 * of the DestructionAnchor. At three or more, the barrier opens and its timers are removed.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects {
    public class UObjDestructableBarrier : UObjectBase
    {
        GameObject collider;
        GameObject destructionAnchor;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.TankFire);
            SearchMask = Layers.GENERIC_NPC_MASK | Layers.PLAYER_MASK;
            StatusBarText = Lang.Transl("Start The Engine");
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            
            collider = GOManager.GetChildByName(Normal, "Collider");
            
            destructionAnchor = GOManager.GetChildByName(Clip, "DestructionAnchor");

            AddTimer(100,Use);
        }

        public override void Use()
        {
            base.Use();

            AddTimer(100,CheckForDestruction, false);
            
            collider.SetActive(true);
        }

        void OnDestroy()
        {
            Destruct();
        }

        void HitAndRunTimer()
        {

        }

        public void CheckForDestruction()
        {
            int _denominator = 0;
            // Uses layer mask 512; the barrier's own object is skipped by instance ID below.
            Collider[] cols = Physics.OverlapSphere(destructionAnchor.transform.position, 50, 512);
            
            for (int i = 0; i < cols.Length; i++)
            {
                if (gameObject.GetInstanceID() != cols[i].gameObject.GetInstanceID())
                {
                    NpcBase vic = Controllers.Npc.NpcController.GetNpcFromObject(cols[i].gameObject);
                    // Zombies are told apart only by the substring "Zombie" in their clip name.
                    if (vic != null 
                        && vic.GetNpcCompsData().Clip.name.Contains("Zombie")
                        )
                    {
                       if(!vic.StatusData.IsDead)
                            _denominator++;
                    }
                }
            }

            // Example: two living zombies and one dead one give a count of 2, so the barrier
            // holds; a third living zombie brings the count to 3 and it breaks.
            if (_denominator >= 3)
            {
                collider.SetActive(false);
                Used.SetActive(true); //disable
                Normal.SetActive(false);
                // Stops further checks, so the barrier stays open.
                DeleteTimers();
            }
            
        }
    }
}
