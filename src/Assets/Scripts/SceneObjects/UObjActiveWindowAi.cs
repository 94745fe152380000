/*
 * A window the player squeezes through to the other side. Init shows Normal, points the base
 * animator fields at the HighLight and Normal children, sets the translated status text and door
 * sign, and finds the Point1 and Point2 children. Use works only while `active` is set. It resets
 * the visuals, sends the player to whichever point is farther from them, plays a rustle sound
 * placed at the clip and spawns an event. When the squeeze finishes, OnComplete blocks further use
 * for RELOAD_TIME.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjActiveWindowAi : UObjectBase
    {
        /// <summary>
        /// The cooldown counts from the moment the squeeze completes, not from the moment it
        /// starts.
        /// </summary>
        const int RELOAD_TIME = 50;
        private GameObject Point1;
        private GameObject Point2;
        /// <summary>
        /// Cleared only in OnComplete and set again by its timer, so uses made during the squeeze
        /// itself are still accepted.
        /// </summary>
        bool active = true;
        
        public UObjActiveWindowAi()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            Normal.SetActive(true);
            animationHighLight = GOManager.GetChildByName(base.gameObject, "HighLight").GetComponent<tk2dSpriteAnimator>();
            aob = GOManager.GetChildByName(base.gameObject, "Normal").GetComponent<tk2dSpriteAnimator>();
            syncAnimHighLight = false;
            HighLight.SetActive(false);
            // Marks the object so that repeated uses do not run out.
            SetInfinityAmmount();
            StatusBarText = Lang.Transl("squeeze");
            SetUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjDoorSign.ToString());

            Point1 = GOManager.GetChildByName(this.Clip, "Point1");
            Point2 = GOManager.GetChildByName(this.Clip, "Point2");
        }

        public override void Use()
        {
            // Uses made during the cooldown are ignored and do nothing.
            if(!active)
            {
                return;
            }

            base.Use();       
            Reset();
            Normal.SetActive(true);
            HighLight.SetActive(false); 

            float distance1 = Vector2.Distance(NpcController.GetPlayer().GetNpcCompsData().Clip.transform.position, Point1.transform.position);
            float distance2 = Vector2.Distance(NpcController.GetPlayer().GetNpcCompsData().Clip.transform.position, Point2.transform.position);

            // The player goes to the farther point, which is the opposite side. For example, at 10
            // from Point1 and 40 from Point2 the player goes to Point2. A tie also sends them to
            // Point2.
            if(distance1 > distance2)
            {
                NpcController.GetPlayer().BaseAiComp.SqueezeToPoint(Point1.transform.position, OnComplete);
            }
            else
            {
                NpcController.GetPlayer().BaseAiComp.SqueezeToPoint(Point2.transform.position, OnComplete);
            }

            AudioController.Instance.PlayAudio(AudioController.Instance.S_RUSTLE_FABRIC, AudioController.ChannelTypeE.Effects, false);
            // The sound is attached to the clip, so it is heard from the window's position.
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_RUSTLE_FABRIC, Clip.transform.position, 100, 50, Clip);

            SpawnMarioEvent();
        }

        public void OnComplete()
        {
            active = false;
            AddTimer(RELOAD_TIME, ()=> active = true);          
        }

        void OnDestroy()
        {
            Destruct();
        }
    }
}
