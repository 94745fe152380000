using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Tractor. Works as UObjLawnMowerAi: use starts the engine and it drives 1000 units left over 6
    /// seconds, killing the characters in its path (half leave a blood trace, half vanish) until
    /// the drive ends.
    /// </summary>
    public class UObjTractorAi : UObjectBase
    {
        private GameObject particlesEmitter;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            SearchMask = 6656;
            StatusBarText = Lang.Transl("start engine");
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            particlesEmitter = GOManager.GetChildByName(Clip, "ParticlesEmitter");
            AddTimer(RefreshRateSearch, SearchPlayerInRange);
        }

        public override void Use()
        {
            base.Use();

            HighLight.SetActive(false);
            Active.SetActive(true);
            particlesEmitter.SetActive(true);
            HitAndRunTimer();
            DriveIn();
            AudioController.Instance.PlayAudio(AudioController.Instance.S_MOWER, AudioController.ChannelTypeE.Effects);
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_MOWER, Clip.transform.position, 150, 50);
        }

        protected override void RoadKillListener(NpcBase npcObj)
        {
            if (Random.Range(0, 1f) < 0.5f)
            {
                npcObj.ShowHorizontalRoadBloodTraceAndHideBody();
            }
            else
            {
                npcObj.BaseAiComp.HideBody();
            }
        }

        private void HitAndRunTimer()
        {
            AddTimer(2, RoadKill);
        }

        public void DriveIn()
        {
            HOTween.To(transform, 6, new TweenParms().Prop("localPosition", new Vector3(-1000, 0, 0), true).Ease(EaseType.EaseInOutCubic).OnComplete(DeleteTimers));
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
