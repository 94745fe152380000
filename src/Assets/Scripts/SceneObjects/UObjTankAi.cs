/*
 * Drives a tank that fires at zombie NPCs and is wrecked when surrounded. Init builds the weapon,
 * looks up the head, fire animation, destruction anchor and fire emitter, then calls Use after 100
 * timer units. Use slides the tank in with a tween and starts two timers. CheckVictimAndFire
 * shoots a living zombie found by the weapon, and CheckForDestruction counts living zombies around
 * the anchor and switches the tank to its Used state once there are three. checkNoFire counts
 * checks without a shot so the head can return to its watch animation.
 */
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Controllers.Audio;

using Assets.Scripts.Npc;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Weapons;
using Holoville.HOTween;
using Holoville.HOTween.Core;


using UnityEngine;
using System;
using Assets.Scripts.Core.ParticlesSystem;

namespace Assets.Scripts.SceneObjects
{
    public class UObjTankAi : UObjectBase
    {

        /// <summary>
        /// Runs the head recoil steps queued by CheckVictimAndFire.
        /// </summary>
        TaskExecutor taskManager = new TaskExecutor();

        tk2dSpriteAnimator headAnim;
        tk2dSpriteAnimator fireAnim;
        GameObject head;
        GameObject destructionAnchor;

        /// <summary>
        /// Counts checks that fired no shot since the head last went back to watch. A shot does not
        /// clear it.
        /// </summary>
        int checkNoFire = 0;

        ZennerelEmitter _emmiterFire;


        public UObjTankAi()
            : base()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.TankFire, new Vector2());

            SearchMask = 6656;
            StatusBarText = Core.Localization.Lang.Transl("Start The Engine");

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            head = GOManager.GetChildByName(Normal, "Head");

            headAnim = head.GetComponent<tk2dSpriteAnimator>();
            fireAnim = GOManager.GetChildByName(Normal, "TankFire").GetComponent<tk2dSpriteAnimator>();

            destructionAnchor = GOManager.GetChildByName(Clip, "DestructionAnchor");

            _emmiterFire = GOManager.GetChildByName(Clip, "EmmiterFire").GetComponent<ZennerelEmitter>();

            // Use starts on its own after this delay, without input from the player.
            AddTimer(100, Use, true);

        }

        public override void Use()
        {

            base.Use();

            DriveIn();

            // Both checks run on timers started here; DeleteTimers in DestroyTank ends them.
            AddTimer(30, CheckForDestruction);
            AddTimer(20, CheckVictimAndFire);
        }

        void OnDestroy()
        {
            Destruct();
        }

        private void HitAndRunTimer()
        {
        }

        /// <summary>
        /// Decides how a run-over NPC disappears: either a horizontal blood trace with the body
        /// hidden, or the body hidden alone.
        /// </summary>
        protected override void RoadKillListener(NpcBase npcObj)
        {
            // on 50% we change blood ptrn 
            if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
            {
                npcObj.ShowHorizontalRoadBloodTraceAndHideBody();
            }
            else
            {
                npcObj.BaseAiComp.HideBody();
            }
        }

        #region Tank
        public void DriveIn()
        {

            // This is a relative tween: the tank moves 350 units left of its start over 5 seconds,
            // overshooting slightly with EaseOutBack, then goes on watch.
            HOTween.To(transform, 5f, new TweenParms().Prop("localPosition", new Vector3(-350f, 0, 0), true).Ease(EaseType.EaseOutBack).OnComplete(() =>
            {
                StayOnWatch();
            }));
        }



        public void StayOnWatch()
        {
            // The null checks let the tank run even when the head has no OnWatch clip.
            if (headAnim != null && headAnim.GetClipByName("OnWatch") != null)
            {
                headAnim.Play("OnWatch");
            }
        }

        public void CheckVictimAndFire()
        {
            // While the watch clip plays, no shot is taken and the miss counter does not move.
            if (headAnim.IsPlaying("OnWatch"))
            {
                return;
            }

            bool isFire = false;

            NpcBase npc = DamageController.AvailableVictim(_weapon, GetRaycastPosition());
            // Only a living NPC whose clip name contains Zombie is shot; any other result counts
            // as a miss.
            if (npc != null
                && npc.GetNpcCompsData().Clip.name.Contains("Zombie")
                && !npc.StatusData.IsDead)
            {
                DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);

                if (fireAnim.GetClipByName("Fire") != null)
                {
                    fireAnim.Play("Fire");
                }

                // The head position is saved before the recoil so the second task can put the head
                // back exactly here.
                Vector3 pos = head.transform.position;

                // The recoil moves the head 5 units right, waits while the executor pauses 5, then
                // restores it.
                taskManager.AddInstantTask(new TaskAction(() =>
                {
                    head.transform.position = new Vector3(pos.x + 5, pos.y, pos.z);

                }), false);

                taskManager.Pause(5);

                taskManager.AddInstantTask(new TaskAction(() =>
                {
                    head.transform.position = new Vector3(pos.x, pos.y, pos.z);
                }), false);

                isFire = true;

                if (_emmiterFire != null)
                {
                    _emmiterFire.PlayEmitter();
                }

                AudioController.Instance.PlayAudio(AudioController.Instance.S_TANK_FIRE, AudioController.ChannelTypeE.Weapons);
                AudioController.Instance.SetSoundProps(AudioController.Instance.S_TANK_FIRE, this.Clip.transform.position, 100, 50, this.Clip);
            }

            if (!isFire)
            {
                checkNoFire++;
            }

            // More than ten misses, that is the eleventh, send the head back to watch and restart
            // the count. Because a shot does not reset it, misses add up across shots.
            if (checkNoFire > 10)
            {
                StayOnWatch();
                checkNoFire = 0;
            }
        }

        public void CheckForDestruction()
        {
            int countResult = 0;
            // Sphere of radius 50 around the anchor; the layer mask limits which colliders come
            // back.
            Collider[] cols = Physics.OverlapSphere(destructionAnchor.transform.position, 50, 512);

            for (int i = 0; i < cols.Length; i++)
            {
                // The tank's own object is skipped by comparing instance ids.
                if (this.gameObject.GetInstanceID() != cols[i].gameObject.GetInstanceID())
                {
                    // сравниваем вхождения в маске которая идентифицирует только npc цели и исключает из результата остальные
                    NpcBase npc = NpcController.GetNpcFromObject(cols[i].gameObject);

                    if (npc != null
                        && npc.GetNpcCompsData().Clip.name.Contains("Zombie")
                        && !npc.StatusData.IsDead)
                    {
                        countResult++;
                    }
                }
            }

            // Three or more living zombies in range wreck the tank; two leave it running.
            if (countResult >= 3)
            {
                DestroyTank();
            }
        }

        /// <summary>
        /// Switches the tank to its Used look and stops its animations and timers, so neither check
        /// runs again.
        /// </summary>
        public void DestroyTank()
        {
            if (headAnim != null)
            {
                headAnim.Stop();
            }

            if (fireAnim != null)
            {
                fireAnim.Stop();
            }

            Normal.SetActive(false);
            Used.SetActive(true);

            this.DeleteTimers();
        }
        #endregion Tank
    }
}
