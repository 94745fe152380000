/*
 * Ambulance vehicle that glides in over three seconds with its own siren, spawns its NPCs as soon
 * as it arrives, and on drive-out shows its wheels and pulls away over one second before Reset.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
namespace Assets.Scripts.SceneObjects
{
    public class NpcVehicleAmbulanceCarAi : NpcVehicleBaseAi
    {
       public override void DriveIn()
        {
            if (VehiclePhase != DrivePhaseE.Reseted) return;
            // Set before base.DriveIn, which plays soundSiren for the AmbulanceCar type, so the
            // ambulance sound is used instead of the default siren.
            soundSiren = AudioController.Instance.S_AMBULANCE;
            base.DriveIn();

            HOTween.To
            (
                base.transform,
                3,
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
        }
       public override void DriveOut() 
        {
            // Leaving is allowed only once arrived or after spawning; other calls are ignored.
            if (VehiclePhase != DrivePhaseE.DrivedIn && VehiclePhase != DrivePhaseE.Spawned) return;
            VehiclePhase = DrivePhaseE.DrivingOut;
            
            OnStartDriveOut();

            HOTween.To
            (
                base.transform,
                1,
                new TweenParms()
                    .Prop("position", GetLeavePoint())
                    .Ease(EaseType.EaseInBack)
                    .OnComplete(Reset)
            );
        }
    }
}
