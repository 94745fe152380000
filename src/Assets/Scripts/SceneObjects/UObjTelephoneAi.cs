/*
 * Makes a phone the player can use. Each Use hides the highlight, raises the use_phone trigger
 * through TriggerController with an empty string and a value of 1, and plays the phone sound
 * placed at this object.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game.TriggerController;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;

using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjTelephoneAi : UObjectBase
    {
        private tk2dSpriteAnimator _gasAnimComp;

        public UObjTelephoneAi()
            : base()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            
            StatusBarText = Core.Localization.Lang.Transl("make a call");
        }

        public override void Use()
        {
            base.Use();
            
            HighLight.SetActive(false);

            // Whatever listens for the use_phone key reacts here. There is no guard, so every Use
            // raises it again.
            TriggerController.Instance.ProcessTriggerListener("use_phone", string.Empty, 1);
            AudioController.Instance.PlayAudio(AudioController.Instance.S_PHONE, AudioController.ChannelTypeE.Effects);
            // Places the phone sound at this object's position and clip so it is heard from the
            // phone.
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_PHONE, this.Clip.transform.position, 100, 50, this.Clip);
        }

        void OnDestroy()
        {
            _gasAnimComp = null;
            Destruct();
        }
    }
}
