using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Window of the Vegas level. Works as UObjActiveWindowAi: the player squeezes through to
    /// whichever side point is farther away, and it rests RELOAD_TIME after each squeeze.
    /// </summary>
    public class UObjVegasWindow : UObjectBase
    {
        private const int RELOAD_TIME = 50;
        private GameObject Point1;
        private GameObject Point2;
        private bool active = true;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            Normal.SetActive(true);
            animationHighLight = GOManager.GetChildByName(gameObject, "HighLight").GetComponent<tk2dSpriteAnimator>();
            aob = GOManager.GetChildByName(gameObject, "Normal").GetComponent<tk2dSpriteAnimator>();
            syncAnimHighLight = false;
            HighLight.SetActive(false);
            SetInfinityAmmount();
            StatusBarText = Lang.Transl("squeeze");
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjDoorSign.ToString());

            Point1 = GOManager.GetChildByName(Clip, "Point1");
            Point2 = GOManager.GetChildByName(Clip, "Point2");
        }

        public override void Use()
        {
            if (!active)
            {
                return;
            }

            base.Use();
            Reset();
            Normal.SetActive(true);
            HighLight.SetActive(false);

            float distance1 = Vector2.Distance(NpcController.GetPlayer().GetNpcCompsData().Clip.transform.position, Point1.transform.position);
            float distance2 = Vector2.Distance(NpcController.GetPlayer().GetNpcCompsData().Clip.transform.position, Point2.transform.position);

            if (distance1 > distance2)
            {
                NpcController.GetPlayer().BaseAiComp.SqueezeToPoint(Point1.transform.position, OnComplete);
            }
            else
            {
                NpcController.GetPlayer().BaseAiComp.SqueezeToPoint(Point2.transform.position, OnComplete);
            }

            AudioController.Instance.PlayAudio(AudioController.Instance.S_RUSTLE_FABRIC, AudioController.ChannelTypeE.Effects, false);
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_RUSTLE_FABRIC, Clip.transform.position, 100, 50, Clip);

            SpawnMarioEvent();
        }

        public void OnComplete()
        {
            active = false;
            AddTimer(RELOAD_TIME, () => active = true);
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
