using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Fire barrel. Works as UObjLampOilAi: use sets a fire; from the Active animation's event it kills
    /// killable characters near its raycast point as accidents, and DELAY after use it turns Used
    /// and stops killing.
    /// </summary>
    public class UObjFireBarrelAi : UObjectBase
    {
        private const int DELAY = 800;
        private tk2dSpriteAnimator _activeAnim;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            SearchMask = 6656;
            _activeAnim = Active.GetComponent<tk2dSpriteAnimator>();
            StatusBarText = Lang.Transl("set a fire");
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
        }

        public override void Use()
        {
            base.Use();

            HighLight.SetActive(false);
            Normal.SetActive(false);
            Active.SetActive(true);
            AudioController.Instance.PlayAudio(AudioController.Instance.S_FIRE, AudioController.ChannelTypeE.Effects);
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_FIRE, Clip.transform.position, 100, 50, Clip);
            _activeAnim.AnimationEventTriggered = delegate
            {
                HitAndRunTimer();
            };
            AddTimer(DELAY, () =>
            {
                Active.SetActive(false);
                Used.SetActive(true);
                DeleteTimers();
            }, true);
        }

        private void RoadKill()
        {
            Vector3 point = GetRaycastPosition();
            Collider[] array = Physics.OverlapSphere(point, 12, 1 << 9);
            for (int i = 0; i < array.Length; i++)
            {
                if (gameObject.GetInstanceID() != array[i].gameObject.GetInstanceID())
                {
                    var npc = NpcController.GetNpcFromObject(array[i].gameObject);
                    if (npc != null && !npc.StatusData.IsDead && npc.StatusData.IsKillable)
                    {
                        npc.StatusData.KilledWithAccident = true;
                        npc.StatusData.IsReportedToCops = true;
                        npc.StatusData.IsCovered = true;
                        AudioController.Instance.PlayAudio(npc.GetVictimScream(), AudioController.ChannelTypeE.Effects);
                        AudioController.Instance.SetSoundProps(npc.GetVictimScream(), npc.GetNpcCompsData().Clip.transform.position, 100, 50);
                        NpcController.KillNpc(npc);
                    }
                }
            }
        }

        private void HitAndRunTimer()
        {
            AddTimer(2, RoadKill);
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
