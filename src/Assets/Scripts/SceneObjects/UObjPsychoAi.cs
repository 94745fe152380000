/*
 * Music trigger: Init starts a periodic player search within radius 40 and registers two
 * callbacks. One starts the psycho music at the object's position when the player is found. The
 * other fades that music out and returns to the level 1 music when the player is gone. It deals no
 * damage.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Audio;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjPsychoAi : UObjectBase
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);

            ActivationRadius = 40;
            SearchMask = 6656;

            AddTimer(RefreshRateSearch, SearchPlayerInRange);

            OnFoundPlayerList.Add(() => {
                AudioController.Instance.PlayAudio(AudioController.Instance.M_PSYCHO, AudioController.ChannelTypeE.Music, false);
                AudioController.Instance.SetSoundProps(AudioController.Instance.M_PSYCHO, Clip.transform.position, 100, 50);
            });

            OnNoPlayerList.Add(() =>
            {
                AudioController.Instance.FadeOutChannel(AudioController.Instance.M_PSYCHO);
                GameController.Instance.PlayLevel1Music();
            });
            IsTrigger = true;
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
