/*
 * Runs an instant door that opens when any living thing comes within 20 units and closes when none
 * remain, using the base search callbacks. The open and closed states swap the Used and Normal
 * children and toggle the box collider. Sounds play only when the player is near. LockDoor closes
 * an open door and blocks both transitions until the door is unlocked.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjDoorsAi : UObjectBase
    {
        bool _isOpen = false;
        bool _isLocked = false;
        GameObject _locked;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            IsDoor = true;
            ActivationRadius = 20;
            BoxcolliderComp.enabled = true;
            Used.SetActive(_isOpen);
            Normal.SetActive(!_isOpen);

            OnLiveNearbyList.Add(OpenDoor);
            OnNoLiveNearbyList.Add(CloseDoor);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange, false);
            _locked = GOManager.GetChildByName(clip, "Locked");
        }

        public void CloseDoor()
        {
            // A locked door ignores both open and close requests.
            if (!_isOpen || _isLocked) return;

            var player = NpcController.GetPlayer();
            if (player != null && player.GetNpcCompsData().Clip != null && Vector3.Distance(player.GetNpcCompsData().Clip.transform.position, transform.position) < 100)
            {
                AudioController.Instance.PlayAudio(AudioController.Instance.S_DOOR_CLOSED, AudioController.ChannelTypeE.Effects, false, false);
                AudioController.Instance.SetSoundProps(AudioController.Instance.S_DOOR_CLOSED, Normal.transform.position, 150, 50);
            }

            // _isOpen is set before the children are toggled, so the two SetActive calls read the
            // new state.
            _isOpen = false;
            BoxcolliderComp.enabled = true;
            Used.SetActive(_isOpen);
            Normal.SetActive(!_isOpen);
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

            // The collider is turned off so that things can pass through while the door is open.
            BoxcolliderComp.enabled = false;
            _isOpen = true;
            Used.SetActive(_isOpen);
            Normal.SetActive(!_isOpen);
        }

        public void LockDoor(bool act = true)
        {
            // CloseDoor runs before _isLocked is set, so locking an open door shuts it; unlocking
            // a closed door makes CloseDoor return immediately.
            if (_isOpen == act) CloseDoor();
            if (_locked != null) _locked.SetActive(act);
            _isLocked = act;
            SetLocked(act);
            // The clip is put on layer 11 while locked and layer 12 otherwise.
            Clip.gameObject.layer = act ? 11 : 12;
        }

        void OnDestroy()
        {
            Destruct();
        }
    }
}
