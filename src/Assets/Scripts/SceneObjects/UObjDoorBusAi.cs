/*
 * Runs a sliding door that opens when any living thing comes within 20 units and closes when none
 * remain, driven by the base search callbacks. Opening and closing are two-stage HOTween slides of
 * the Normal child. _isOpen changes only when the second stage completes, and _isOpening and
 * _isClosing stop a second slide from starting while one is running. Door sounds play only when
 * the player is close, and LockDoor can close the door and freeze it in place.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjDoorBusAi : UObjectBase
    {
        bool _isOpen = false;
        bool _isOpening;
        bool _isClosing;
        bool _isLocked;
        GameObject _locked;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            ActivationRadius = 20;
            BoxcolliderComp.enabled = true;
            // The door starts closed: Used is hidden and Normal is shown.
            Used.SetActive(_isOpen);
            Normal.SetActive(!_isOpen);

            OnLiveNearbyList.Add(OpenDoor);
            OnNoLiveNearbyList.Add(CloseDoor);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange, false);
			
			_locked = GOManager.GetChildByName(clip,"Locked");
        }

        public void CloseDoor()
        {
            // While an opening slide runs, _isOpen is still false, so a close request made then is
            // ignored.
            if (!_isOpen || _isLocked) return;
 
            var player = NpcController.GetPlayer();
            // The closing sound needs the player within 100 units; the opening sound uses 120.
            if (player != null && player.GetNpcCompsData().Clip != null && Vector3.Distance(player.GetNpcCompsData().Clip.transform.position, transform.position) < 100)
            {
                AudioController.Instance.PlayAudio(AudioController.Instance.S_DOOR_CLOSED, AudioController.ChannelTypeE.Effects, false, false);
                AudioController.Instance.SetSoundProps(AudioController.Instance.S_DOOR_CLOSED, Normal.transform.position, 150, 50);
            }
			
            // The collider comes back on at the start of closing, before the slide finishes, so
            // the doorway blocks at once.
            BoxcolliderComp.enabled = true;
            if (!_isClosing) 
                CloseProcess(); 
        }

        public void OpenDoor()
        {
            if (_isOpen || _isLocked) return;

            var player = NpcController.GetPlayer();
            if (player != null && player.GetNpcCompsData().Clip != null && Vector3.Distance(player.GetNpcCompsData().Clip.transform.position, transform.position) < 120)
            {
                AudioController.Instance.PlayAudio(AudioController.Instance.S_DOOR_OPEN, AudioController.ChannelTypeE.Effects, false, false);
                AudioController.Instance.SetSoundProps(AudioController.Instance.S_DOOR_OPEN, Normal.transform.position, 150, 75);
            }
            
            // The collider drops at the start of opening, so the way is clear before the slide
            // ends.
            BoxcolliderComp.enabled = false;
            // Repeated OpenDoor calls during the slide still pass the _isOpen check, so this flag
            // is what prevents overlapping tweens.
            if (!_isOpening) 
                OpenProcess();
        }

        private void OpenProcess()
        {
            _isOpening = true;
            // Stage one lowers the panel to y -2 in 0.1 s, and stage two slides it to x -20 in 0.5
            // s. The z coordinate is read when the parameters are built and is kept unchanged.
            HOTween.To(Normal.transform, 0.1f,
               new TweenParms()
               .Prop("localPosition", new Vector3(0f, -2f, Normal.transform.localPosition.z))
               .Ease(EaseType.Linear)
               .OnComplete( () =>
                     HOTween.To(Normal.transform, 0.5f,
                           new TweenParms()
                           .Prop("localPosition", new Vector3(-20f, -2f, Normal.transform.localPosition.z))
                           .Ease(EaseType.Linear)
                           .OnComplete(() =>                              
                                {
                                     _isOpen = true;
                                     _isOpening = false;
                                }
                      ))
             ));
        }
        
        private void CloseProcess()
        {
            _isClosing = true;
            // This reverses the opening: the panel slides back to x 0 at y -2 in 0.5 s, then rises
            // to y 0 in 0.1 s.
            HOTween.To(Normal.transform, 0.5f,
               new TweenParms()
               .Prop("localPosition", new Vector3(0f, -2f, Normal.transform.localPosition.z))
               .Ease(EaseType.Linear)
               .OnComplete( () =>
                    HOTween.To(Normal.transform, 0.1f,
                           new TweenParms()
                           .Prop("localPosition", new Vector3(0f, 0f, Normal.transform.localPosition.z))
                           .Ease(EaseType.Linear)
                           .OnComplete(() =>                                
                                {
                                     _isOpen = false;
                                     _isClosing = false;
                                }
                      ))
            ));
        }

        public void LockDoor(bool act = true)
        {
            // Locking an open door closes it first; CloseDoor runs before _isLocked is set, so its
            // lock check does not block it. When unlocking a closed door, CloseDoor returns at
            // once.
            if (_isOpen == act) CloseDoor();
            if (_locked != null) _locked.SetActive(act);
            _isLocked = act;
			SetLocked(act);
			// The clip is put on layer 11 when locked and layer 12 when unlocked.
			Clip.gameObject.layer = act? 11 : 12;
        }
		
		void OnDestroy()
		{
			Destruct();
		}
    }
}
