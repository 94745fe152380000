/*
 * Drives a bull trap. After an idle delay the normal animation plays. When used, the bull screams
 * and plays its Active animation, then switches to the Used animation, charges sideways with a
 * tween and kills the NPCs it overlaps along the way. Control passes from Init to Use, then to the
 * Active animation's completion handler, which starts the step sound and RoadKill timer, the
 * DriveIn tween and the frame-rate timer together. The tween's completion calls DeleteTimers,
 * which ends the timers started by the charge.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Audio;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjBullAi : UObjectBase
    {
        tk2dSpriteAnimator _activeAnim;
        tk2dSpriteAnimator _usedAnim;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            SearchMask = Layers.GENERIC_NPC_MASK | Layers.PLAYER_MASK;

            aob = GOManager.GetChildByName(gameObject, "Normal").GetComponent<tk2dSpriteAnimator>();
            _activeAnim = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();
            _usedAnim = GOManager.GetChildByName(gameObject, "Used").GetComponent<tk2dSpriteAnimator>();

            StatusBarText = Lang.Transl("make bull angry");

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            // The normal animation is held back here and started by PlayNormalAnim after a random
            // delay; Random.Range with ints excludes the upper bound, so the delay is 100 to 299.
            stopNormalAnim = true;
            AddTimer(Random.Range(100, 300), PlayNormalAnim, false);
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            Normal.SetActive(false);
            Active.SetActive(true);

            AudioController.Instance.PlayAudio(AudioController.Instance.S_BULL_SCREAM, AudioController.ChannelTypeE.Effects, false, false);
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_BULL_SCREAM,
                                                   Clip.transform.position, 100, 50, Clip);

            // Assignment replaces any completion handler set earlier instead of adding to it, so
            // only the latest handler runs when the Active animation ends.
            _activeAnim.AnimationCompleted = delegate
            {
                Active.SetActive(false);
                Used.SetActive(true);

                HitAndRunTimer();
                DriveIn();
                AddTimer(15, AnimRunFrameRate, false);
            };
        }

        private void RoadKill()
        {
            Vector3 raycastPos = GetRaycastPosition();
            // Searches a radius of 10 around the raycast position with layer mask 512; the bull's
            // own object is skipped by instance ID below.
            Collider[] cols = Physics.OverlapSphere(raycastPos, 10, 512);

            for (int i = 0; i < cols.Length; i++)
            {
                if (gameObject.GetInstanceID() != cols[i].gameObject.GetInstanceID())
                {
                    var vic = Controllers.Npc.NpcController.GetNpcFromObject(cols[i].gameObject);
                    // Only living, killable NPCs are hit; colliders for which GetNpcFromObject
                    // gives null are ignored.
                    if (vic != null && !vic.StatusData.IsDead && vic.StatusData.IsKillable)
                    {
                        // These flags are set before KillNpc so that the death is recorded as an
                        // accident that is already reported and covered.
                        vic.StatusData.KilledWithAccident = true;
                        vic.StatusData.IsReportedToCops = true;
                        vic.StatusData.IsCovered = true;
                        AudioController.Instance.PlayAudio(vic.GetVictimScream(), AudioController.ChannelTypeE.Effects, false, false);
                        AudioController.Instance.SetSoundProps(vic.GetVictimScream(), vic.GetNpcCompsData().Clip.transform.position, 100, 50);

                        Controllers.Npc.NpcController.KillNpc(vic);
                        vic.ShowHorizontalRoadBloodTraceAndHideBody();
                    }
                }
            }
        }

        private void HitAndRunTimer()
        {
            AudioController.Instance.PlayAudio(AudioController.Instance.S_BULL_STEP, AudioController.ChannelTypeE.Effects, false, false);
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_BULL_STEP,
                                                   Clip.transform.position, 100, 50, Clip);


            // RoadKill runs from this timer with a delay of 2, after the step sound has started.
            AddTimer(2, RoadKill, false);
        }

        private void PlayNormalAnim()
        {
            aob.Play();
        }

        private void AnimRunFrameRate()
        {
            // Each time this timer fires, the Used animation's frame rate rises by one, which
            // speeds up the run cycle.
            _usedAnim.ClipFps++;
        }


        public void DriveIn()
        {
            int eventSide = 1;
            if (GetSpawnerData().IsFlipped) 
                eventSide = -1;

            // The tween is relative: the third Prop argument true adds the vector to the current
            // localPosition. Over 5 seconds the bull moves 1000 units right, or 1000 left when the
            // spawner is flipped (eventSide -1). EaseInCubic starts slowly and accelerates.
            HOTween.To(this.transform, 5f,
                new TweenParms()
                .Prop("localPosition", new Vector3(eventSide * 1000, 0f, 0f), true)
                .Ease(EaseType.EaseInCubic)
                .OnComplete(DeleteTimers)
            );
        }

        void OnDestroy()
        {
            Destruct();
        }
    }
}
