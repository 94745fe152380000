using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class NpcVehicleBoatCarAi : NpcVehicleBaseAi
    {
        /// <summary>
        /// Fake crew shown during the approach; DriveIn hides all three, then turns on those
        /// matching SpawmNpcTypesList.
        /// </summary>
        GameObject _fakePolice, _fakeDoctors, _fakeSwats;
        public override void Init(UnityEngine.GameObject clip)
        {
            base.Init(clip);
            _fakeDoctors = GOManager.GetChildByName(Clip, "FakeDoctors");
            _fakePolice = GOManager.GetChildByName(Clip, "FakePolice");
            _fakeSwats = GOManager.GetChildByName(Clip, "FakeSwat");
            CanRoadKill = true;
        }
        public override void DriveIn()
        {
            if (VehiclePhase != DrivePhaseE.Reseted) return;
            _fakeDoctors.SetActive(false);
            _fakePolice.SetActive(false);
            _fakeSwats.SetActive(false);
            // Only the first object tagged TowerTrapSpawner gets the message, sent by a timer with
            // a count of 30; this timer is dropped if Reset runs first.
            foreach (var item in UObjectsController.GetList())
            {

                if (item.Tag == "TowerTrapSpawner")
                {
                    // The lambda captures this local, so the timer sends to the matched object.
                    var obj = item;

                    AddTimer(30, () => obj.Clip.SendMessage("DestroyBridgeMessage"), true);
                    break;
                }
            }
            // Types other than SWAT, Cop and Doctor show no fake crew.
            foreach (var item in SpawmNpcTypesList)
            {
                if (item == NpcAiController.NpcAiTypeE.SWAT)
                {
                    _fakeSwats.SetActive(true);
                    continue;
                }
                if (item == NpcAiController.NpcAiTypeE.Cop)
                {
                    _fakePolice.SetActive(true);
                    continue;
                }
                if (item == NpcAiController.NpcAiTypeE.Doctor)
                {
                    _fakeDoctors.SetActive(true);
                    continue;
                }
            }
            base.DriveIn();
            HOTween.To
            (
                base.transform,
                2,
                new TweenParms()
                    .Prop("position", GetArrivalPoint())
                    .Ease(EaseType.EaseOutSine)
                    .OnComplete(() =>
                    {
                        // Marked arrived before GenerateNpc, which then moves the phase on to
                        // Spawned.
                        VehiclePhase = DrivePhaseE.DrivedIn;
                        GenerateNpc();
                    })
            );
            AudioController.Instance.PlayAudio(AudioController.Instance.S_MOTOR_BOAT, AudioController.ChannelTypeE.Effects, true);
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_MOTOR_BOAT, Clip.transform.position, 600, 50, Clip);

        }
        public override void DriveOut()
        {
            // Leaving is allowed only once arrived or after spawning.
            if (VehiclePhase != DrivePhaseE.DrivedIn && VehiclePhase != DrivePhaseE.Spawned) return;
            VehiclePhase = DrivePhaseE.DrivingOut;
            HOTween.To
            (
                base.transform,
                1,
                new TweenParms()
                    .Prop("position", GetLeavePoint())
                    .Ease(EaseType.EaseInBack)
                    .OnComplete(() =>
                    {
                        // The motor sound is stopped only here, after Reset, when the leave tween
                        // finishes.
                        Reset();
                        AudioController.Instance.StopAudio(AudioController.Instance.S_MOTOR_BOAT);
                    })
            );
        }
    }
}
