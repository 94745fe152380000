/*
 * Drives a hovering UFO vehicle. After the base setup it caches its child parts and keeps the body
 * bobbing with two tweens that start each other on completion. Light flashing and shadow scaling
 * run from the base class timer list. DriveIn glides the vehicle to its arrival point over ten
 * seconds, then switches on the ray, schedules NPC generation and starts checking how close the
 * spawned aliens are to the spawner container so it can replay the ray. DriveOut stops that check
 * and glides to the leave point before Reset. CanRoadKill is turned off, so the base RoadKill step
 * returns without touching any NPC for this vehicle.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Linq;
using UnityEngine;
namespace Assets.Scripts.SceneObjects
{
    public class NpcUFO : NpcVehicleBaseAi
    {
        GameObject _lights,
                   _light1,
                   _light2,
                   _light3,
                   _UFO,
                   _rayGO,
                   _spawnerContainer,
                   _shadow;
        tk2dSpriteAnimator _rayAnim;
        /// <summary>
        /// Children of Light1, lit one at a time by LightUpdate; the shared index that steps
        /// through both arrays is bounded by the length of this first array.
        /// </summary>
        GameObject[] _lightArr1;
        GameObject[] _lightArr2;
        public override void Init(UnityEngine.GameObject clip)
        {
            // base.Init runs Reset, which clears the timer list, so the timers added below must
            // come after it or they would be wiped at once.
            base.Init(clip);
            _UFO              = GOManager.GetChildByName(Clip, "UFO");
            _rayGO            = GOManager.GetChildByName(Clip, "Ray");
            _rayAnim          = _rayGO.GetComponent<tk2dSpriteAnimator>();
            _lights           = GOManager.GetChildByName(_UFO, "Lights");
            _light1           = GOManager.GetChildByName(_lights, "Light1");
            _light2           = GOManager.GetChildByName(_lights, "Light2");
            _light3           = GOManager.GetChildByName(_lights, "Light3");
            _spawnerContainer = GOManager.GetChildByName(clip, "SpawnerContainer");
            _shadow           = GOManager.GetChildByName(clip, "Shadow");
            _lightArr1        = GOManager.GetAllChilds(_light1).ToArray();
            _lightArr2        = GOManager.GetAllChilds(_light2).ToArray();
            CanRoadKill = false;
            // The ray stays hidden until the vehicle has arrived in DriveIn.
            _rayGO.SetActive(false);
            AddTimer(10, LightUpdate, false);
            AddTimer(3, ScaleShadow, false);
            MoveUp();
        }
        void MoveUp()
        {
            // The true third argument of Prop makes the target relative, so this moves the body 5
            // units up from wherever it is and MoveDown moves it back, one full bob every 1.6
            // seconds.
            HOTween.To
            (
                _UFO.transform,
                0.8f,
                new TweenParms()
                    .Prop("localPosition", new Vector3(0, 5, 0), true)
                    .Ease(EaseType.Linear)
                    .OnComplete(MoveDown)
            );
        }
        void MoveDown()
        {
            HOTween.To
            (
               _UFO.transform,
               0.8f,
               new TweenParms()
                  .Prop("localPosition", new Vector3(0, -5, 0), true)
                  .Ease(EaseType.Linear)
                  .OnComplete(MoveUp)
            );
        }
        /// <summary>
        /// Step state shared by LightUpdate and IndexCount: index picks the current light and cycle
        /// picks the pattern.
        /// </summary>
        int index = 0;
        int cycle = 0;
        /// <summary>
        /// The index parameter hides the field of the same name; callers pass the field.
        /// </summary>
        void ShowLight(GameObject[] go, int index)
        {
            FadeOut(go[index]);
        }
        /// <summary>
        /// Steps index through 0..max-1 and raises cycle on wrap; with max 4 the sequence is 1, 2,
        /// 3, then 0 with cycle one higher.
        /// </summary>
        void IndexCount(int max)
        {
            if (index + 1 < max)
            {
                index += 1;
            }
            else
            {
                index = 0;
                cycle += 1;
            }
        }
        /// <summary>
        /// Shows the light and fades it out; when the fade ends, alpha goes back to 1 before the
        /// object is hidden so the next activation starts opaque, and the per-call Alpha controller
        /// is destructed.
        /// </summary>
        void FadeOut(GameObject go)
        {
            go.SetActive(true);
            var aplhaController = new Core.Effects.Alpha(go);
            aplhaController.OnFadeOut = () =>
                {
                    aplhaController.SetAlpha(1);
                    // The object may have been destroyed while the fade ran, hence the null check.
                    if (go != null)
                        go.SetActive(false);
                    aplhaController.Destruct();
                };
            aplhaController.FadeOut(0, 60);
        }
        void SetAciveChild(GameObject[] _go, bool active)
        {
            for (int i = 0; i < _go.Length; i++)
            {
                _go[i].SetActive(active);
            }
        }
        /// <summary>
        /// One step of a four-stage pattern: cycle 0 flashes the Light1 children one after another,
        /// cycle 1 does the same for Light2, cycle 2 switches whole groups on alternately by even
        /// and odd index, and any other value turns every child off and returns to cycle 0. Light3
        /// toggles on every call.
        /// </summary>
        void LightUpdate()
        {
            switch (cycle)
            {
                case 0:
                    _light2.SetActive(false);
                    _light1.SetActive(true);
                    ShowLight(_lightArr1, index);
                    break;
                case 1:
                    _light1.SetActive(false);
                    _light2.SetActive(true);
                    ShowLight(_lightArr2, index);
                    break;
                case 2:
                    if (index % 2 == 0)
                    {
                        _light1.SetActive(true);
                        _light2.SetActive(false);
                        SetAciveChild(_lightArr1, true);
                    }
                    else
                    {
                        _light2.SetActive(true);
                        _light1.SetActive(false);
                        SetAciveChild(_lightArr2, true);
                    }
                    break;
                // IndexCount still runs after this branch, so with index 0 here the next cycle 0
                // begins at index 1.
                default:
                    cycle = 0;
                    SetAciveChild(_lightArr1, false);
                    SetAciveChild(_lightArr2, false);
                    break;
            }
            IndexCount(_lightArr1.Length);
            _light3.SetActive(_light3.activeSelf ? false : true);
        }
        public override void DriveIn()
        {
            // Only a reset vehicle can start arriving; calls while moving or parked are ignored.
            if (VehiclePhase != DrivePhaseE.Reseted) return;
            base.DriveIn();
            HOTween.To
            (
                base.transform,
                10,
                new TweenParms()
                    .Prop("position", GetArrivalPoint())
                    .Ease(EaseType.EaseOutSine)
                    .OnComplete(() =>
                {
                    // On arrival the ray starts, the distance check is scheduled, and NPC
                    // generation is put on a timer with a count of 100 instead of happening at
                    // once.
                    VehiclePhase = DrivePhaseE.DrivedIn;
                    _rayGO.SetActive(true);
                    _rayAnim.Play();
                    AddTimer(20, CheckDistance, false);
                    AddTimer(100, () =>
                        {
                            GenerateNpc();
                        }, true);

                })
            );
            // Assigning replaces any earlier completion handler with one that does nothing.
            _rayAnim.AnimationCompleted = ((a, b) =>
                {
                });
        }
        void CheckDistance()
        {
            // Replays the ray only when an alien is within 10 units of the spawner container and
            // the ray is idle; with no spawned NPCs the minimum stays 1000, so nothing plays.
            if (MinDistanceAliens() < 10 && !_rayAnim.Playing)
            {

                _rayAnim.Play();
            }
        }
        void ScaleShadow()
        {
            // Shadow scale grows with the gap to the body: a distance of 55 gives 55 / 110 + 0.8 =
            // 1.3.
            float dis = Vector3.Distance(_shadow.transform.position, _UFO.transform.position) / 110 + 0.8f;
            _shadow.transform.localScale = new Vector3(dis, dis, 0);
        }
        /// <summary>
        /// Linear scan for the spawned NPC whose ray-cast position is nearest the spawner
        /// container, starting from a cap of 1000 so the result is never above 1000.
        /// </summary>
        float MinDistanceAliens()
        {
            float tempDistance = 1000;
            float distance = 0;
            foreach (var item in NpcSpawnedNpcList)
            {

                distance = Vector3.Distance(item.GetReyCastPosition(), _spawnerContainer.transform.position);
                if (distance < tempDistance)
                {
                    tempDistance = distance;
                }
            }
            return tempDistance;
        }
        public override void DriveOut()
        {
            if (VehiclePhase != DrivePhaseE.DrivedIn && VehiclePhase != DrivePhaseE.Spawned) return;
            // Stops the distance check so the ray is not replayed while leaving.
            RemoveFromTimer(CheckDistance);
            VehiclePhase = DrivePhaseE.DrivingOut;
            HOTween.To
            (
                base.transform,
                5,
                new TweenParms()
                .Prop("position", GetLeavePoint())
                .Ease(EaseType.EaseInOutSine)
                .OnComplete(Reset)
            );
        }
    }
}
