/*
 * Base behaviour for vehicles that bring NPCs onto the level. Init caches child objects, places
 * the vehicle with Reset and hooks ProcessTimers to the fixed frame loop, after which every
 * delayed action runs through the shared timer list. A visit goes Reset (random waypoint, start
 * point, phase Reseted, timers cleared), then DriveIn (road-kill and spawned-NPC checks scheduled,
 * phase DrivingIn), the subclass arrival tween, GenerateNpc (phase Spawned), and DriveOut once the
 * configured condition fires, whose tween ends in Reset again. Subclasses supply the tweens and
 * DriveOut and guard each step on VehiclePhase.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;

using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace Assets.Scripts.SceneObjects
{
    public abstract class NpcVehicleBaseAi : MonoBehaviour
    {
        /// <summary>
        /// Lifecycle of one visit; subclasses check it to ignore out-of-order DriveIn and DriveOut
        /// calls.
        /// </summary>
        public enum DrivePhaseE
        {
            Reseted = 1,
            DrivingIn = 2,
            DrivedIn = 3,
            DrivingOut = 4,
            DrivedOut = 5,
            Spawned = 6
        }
        /// <summary>
        /// Chooses what triggers DriveOut: CheckSpawnedNpcForNull handles the three count-based
        /// values, SetDriveOutCondition schedules OnTimer, and GenerateNpc handles
        /// ImmediatleyAfterSpawn.
        /// </summary>
        public enum DriveOutConditionE
        {
            OnFirstSpawnedNpcNull = 1,
            OnAllSpawnedNpcNull = 2,
            OnCountSpawnedNpcNull = 3,
            OnTimer = 4,
            ImmediatleyAfterSpawn = 5
        }
        public enum VehicleAiSubTypeE
        {
            Police,
            SWAT,
            Doctor,
            Civil,
            Fireman,
            SpecialAgent,
            PestControl,
            PlayerBodyguard,
            GoGoGirls,
            Racer,
            DealerSwat,
            Security,
            Biker,
            SimpleGirls,
            BodyBilders,
            Bear,
            Merchant,
            KillerSoldier,
            PizzaMan,
            Carnaval,
            Aliens,
            Thief
        }
        /// <summary>
        /// Set through SetCurrentType; DriveIn plays radio and siren only for some of these values.
        /// </summary>
        public enum VehicleAiTypeE
        {
            SWATCar,
            AmbulanceCar,
            PoliceCar,
            PoliceHelicopter,
            RoofLift,
            MountedPoliceAi,
            BoatHorizontal,
            FireTruck,
            SpecialAgentCar,
            PestControlCar,
            PlayerBodyguardCar,
            GoGoGirlsLimo,
            RacerLamborgini,
            PoliceChinookHelicopter,
            NpcMadPickup,
            Train,
            NpcDogCar,
            NpcPizzaCar,
            NpcCivilLift,
            NpcUFO,
            NpcCadilacRedCar,
            NpcTank,
            NpcFlyingShip,
            NpcPoliceFlyingCar,
            NpcDuck,
            NpcAss
        }


        public GameObject Clip,
                          ClipTitle,
                          ZPivot;
        protected Core.ParticlesSystem.ZennerelEmitter Sirens;
        protected Core.ParticlesSystem.ZennerelEmitter SmokeWheels;
        protected tk2dBaseSprite NpcVehicleSprite;

        public NpcVehicleData VehicleData = new NpcVehicleData();

        public DrivePhaseE VehiclePhase = DrivePhaseE.Reseted;

        Vector3 _startAngles = new Vector3();

        int _driveoutConditionValue = 0;
        DriveOutConditionE _driveoutCondition = DriveOutConditionE.OnAllSpawnedNpcNull;

        /// <summary>
        /// Timers owned by this vehicle, ticked each fixed frame by ProcessTimers and emptied by
        /// every Reset and by Destruct.
        /// </summary>
        List<Assets.Scripts.Npc.TimerCustom> _timerList = new List<TimerCustom>();


        /// <summary>
        /// When false, RoadKill returns before touching any NPC.
        /// </summary>
        protected bool CanRoadKill = true;

        /// <summary>
        /// NPC types that GenerateNpc asks the spawners for; a type listed twice activates each
        /// matching spawner twice.
        /// </summary>
        public List<NpcAiController.NpcAiTypeE> SpawmNpcTypesList = new List<NpcAiController.NpcAiTypeE>();

        protected List<Assets.Scripts.Controllers.Npc.SpawnerNpc> NpcSpawnerList = new List<Assets.Scripts.Controllers.Npc.SpawnerNpc>();
        /// <summary>
        /// Filled by GenerateNpc and cleared at the start of each DriveIn; the drive-out checks
        /// count its dead or clipless entries.
        /// </summary>
        protected List<Assets.Scripts.Npc.NpcBase> NpcSpawnedNpcList = new List<Assets.Scripts.Npc.NpcBase>();

        /// <summary>
        /// When non-empty, GenerateNpc uses only the spawner with this name; Reset sets it back to
        /// empty, which allows every matching spawner.
        /// </summary>
        public string spawnerName = string.Empty;

        protected GameObject wheels;

        /// <summary>
        /// Read from AudioController.Instance when the object is created; a subclass may replace
        /// them before calling base.DriveIn.
        /// </summary>
        public string[] soundRadio = AudioController.Instance.S_POLICERADIO;
        public string[] soundSiren = AudioController.Instance.S_SIREN;

        /// <summary>
        /// Must run before DriveIn: it calls Reset to choose a waypoint and position, and registers
        /// ProcessTimers so timers start ticking.
        /// </summary>
        public virtual void Init(UnityEngine.GameObject clip)
        {
            Clip = clip;
            NpcVehicleSprite = clip.GetComponent<tk2dBaseSprite>();
            //GetParticleesList
            Sirens = GOManager.GetChildByName(gameObject, "Sirens").GetComponent<Core.ParticlesSystem.ZennerelEmitter>();
            ClipTitle = GOManager.GetChildByName(Clip, "Title");
            //GetSpawnerList
            NpcSpawnerList = GOManager.GetChildByName(gameObject, "SpawnerContainer").GetComponentsInChildren<SpawnerNpc>().ToList();
            ZPivot = GOManager.GetChildByName(gameObject, "ZPivot");
            // When a ZPivot child exists, Reset below overwrites this depth.
            GOManager.SetZ(Clip, 88 - VehicleData.StaticZCoord);
            wheels = GOManager.GetChildByName(Clip, "Wheels");
            HideWheels();
            Reset();
            FrameCreator.AddFixed(ProcessTimers);
        }
        /// <summary>
        /// Start, arrival and leave points fall back to the current position when no waypoint or
        /// point is set, so a tween to them leaves the vehicle where it is.
        /// </summary>
        public UnityEngine.Vector3 GetStartPoint()
        {
            if (VehicleData.CurrnetWayPoint == null || VehicleData.CurrnetWayPoint.StartPoint == null)
            {
                return gameObject.transform.position;
            }
            return GetPointPosition(VehicleData.CurrnetWayPoint.StartPoint);
        }
        public UnityEngine.Vector3 GetArrivalPoint()
        {
            if (VehicleData.CurrnetWayPoint == null || VehicleData.CurrnetWayPoint.ArrivalPoint == null)
            {
                return gameObject.transform.position;
            }
            return GetPointPosition(VehicleData.CurrnetWayPoint.ArrivalPoint);
        }
        public UnityEngine.Vector3 GetLeavePoint()
        {
            if (VehicleData.CurrnetWayPoint == null || VehicleData.CurrnetWayPoint.LeavePoint == null)
            {
                return gameObject.transform.position;
            }
            return GetPointPosition(VehicleData.CurrnetWayPoint.LeavePoint);
        }

        /// <summary>
        /// value is 1-based: 2 reads AdditionalWayPoints[1]; 0, negatives and values past the count
        /// return the current position.
        /// </summary>
        public UnityEngine.Vector3 GetAdditionalPoint(int value) 
        {
            if (value > 0 && VehicleData.CurrnetWayPoint.AdditionalWayPoints.Count >= value)
                return GetPointPosition(VehicleData.CurrnetWayPoint.AdditionalWayPoints[value - 1]);
            return gameObject.transform.position;
        }
        /// <summary>
        /// A timer added here stays until RemoveFromTimer, ClearAllTimers or the next Reset; the
        /// count and flag go unchanged to TimerCustom.InitTimer.
        /// </summary>
        public void AddTimer(int cnt, Action onComplete, bool nullAfterComplete=true)
        {
            TimerCustom timer = new TimerCustom();
            timer.InitTimer(cnt, onComplete, nullAfterComplete);
            _timerList.Add(timer);
        }
        public void RemoveFromTimer(Action act)
        {
            _timerList.ForEach(e => e.RemoveCustomAction(act));
        }
        public void ClearAllTimers()
        {
            _timerList.Clear();
        }
        /// <summary>
        /// Keeps the vehicle's own z so moving to a point never changes its depth; a null point
        /// yields x and y of zero.
        /// </summary>
        UnityEngine.Vector3 GetPointPosition(GameObject point)
        {
            var vector = UnityEngine.Vector3.zero;
            if (point != null)
            {
                vector = point.gameObject.transform.position;
            }
            vector.z = gameObject.transform.position.z;
            return vector;

        }
        /// <summary>
        /// With an empty waypoint list the previous waypoint stays current.
        /// </summary>
        private void SetRandomWaypoint()
        {

            if (VehicleData.VehicleWaypointList.Count > 0)
            {
                VehicleData.CurrnetWayPoint = VehicleData.VehicleWaypointList[UnityEngine.Random.Range(0, VehicleData.VehicleWaypointList.Count)];
            }
        }
        /// <summary>
        /// value is the timer count for OnTimer and the threshold of gone NPCs for
        /// OnCountSpawnedNpcNull. The OnTimer timer goes into the timer list, so a Reset after this
        /// call removes it, and DriveOut ignores it unless the phase is DrivedIn or Spawned.
        /// </summary>
        public void SetDriveOutCondition(DriveOutConditionE condition, int value)
        {
            _driveoutConditionValue = value;
            if (condition == DriveOutConditionE.OnTimer)
            {
                AddTimer(value, DriveOut, false);
            }
            _driveoutCondition = condition;
        }
        public void SetCurrentType(VehicleAiTypeE type)
        {

            VehicleData.NpcVehicleAiType = type;
        }
        public void SetSpawnTargets(NpcAiController.NpcAiTypeE spawnNpcTypes)
        {
            SpawmNpcTypesList.Clear();
            SpawmNpcTypesList.Add(spawnNpcTypes);
        }
        /// <summary>
        /// The caller's list becomes the held list, so later changes to it show up here; the Clear
        /// first empties whichever list was held before.
        /// </summary>
        public void SetSpawnTargets(List<NpcAiController.NpcAiTypeE> spawnNpcTypes)
        {
            SpawmNpcTypesList.Clear();
            SpawmNpcTypesList = spawnNpcTypes;
        }
        /// <summary>
        /// Returns the vehicle to its start state; subclasses call it when their leave tween
        /// completes.
        /// </summary>
        public virtual void Reset()
        {
            SetRandomWaypoint();
            transform.position = GetStartPoint();
            spawnerName = string.Empty;
            UpdateFlip();
            VehiclePhase = DrivePhaseE.Reseted;
            ClearAllTimers();
            HideWheels();
            if (ZPivot != null)
            {
                // Depth is recomputed from the ZPivot's current y, replacing the fixed depth set
                // in Init.
                float reZCoordinate = GOManager.FixZIndex(ZPivot.transform.position.y);
                GOManager.SetZ(Clip, reZCoordinate); 
            }
             
            // Once no vehicle is on the level and no cops or doctors remain, every NPC's
            // UnderInvestigation flag is cleared.
            if (!NpcVehicleController.Instance.IsAnyCarOnLevel())
             {
                 var copsList = NpcController.GetSpecList(NpcAiController.NpcAiTypeE.Cop);
                 var doctorsList = NpcController.GetSpecList(NpcAiController.NpcAiTypeE.Doctor);
                 if (copsList.Count <= 0 && doctorsList.Count <= 0)
                 {
                     var list = NpcController.GetNpcList();
                     list.ForEach(e => e.StatusData.UnderInvestigation = false);
                 }


             }
        }
        /// <summary>
        /// A flipped waypoint mirrors the vehicle on x; the title gets the same sign, so its own -1
        /// under a -1 parent gives a net +1 and the text is not mirrored.
        /// </summary>
        private void UpdateFlip()
        {
            if (VehicleData.CurrnetWayPoint == null) return;
            if (VehicleData.CurrnetWayPoint.FlipVehicle)
            {
                transform.localScale = new Vector3(-1, 1, 1);
                UpdateFlipTitle(-1);
            }
            else
            {
                transform.localScale = new Vector3(1, 1, 1);
                UpdateFlipTitle(1);
            }
        }
        private void UpdateFlipTitle(int flip)
        {
            if (ClipTitle != null)
            {
                ClipTitle.transform.localScale = new Vector3(flip, 1, 1);
            }
        }
        /// <summary>
        /// Hooked to the fixed frame loop in Init; each timer handles its own count.
        /// </summary>
        void ProcessTimers()
        {
            _timerList.ForEach(e => e.ProcessTimer());
        }
        /// <summary>
        /// Subclasses call this after their own phase guard and before starting the arrival tween;
        /// the phase they set on arrival replaces DrivingIn.
        /// </summary>
        public virtual void DriveIn()
        {

            NpcSpawnedNpcList.Clear();
            AddTimer(5, RoadKill, false);
            AddTimer(10, CheckSpawnedNpcForNull, false);
            // Radio and siren play only for AmbulanceCar, PoliceCar, SWATCar, SpecialAgentCar and
            // BoatHorizontal.
            if (VehicleData.NpcVehicleAiType == VehicleAiTypeE.AmbulanceCar
                || VehicleData.NpcVehicleAiType == VehicleAiTypeE.PoliceCar
                || VehicleData.NpcVehicleAiType == VehicleAiTypeE.SWATCar
                || VehicleData.NpcVehicleAiType == VehicleAiTypeE.SpecialAgentCar
                || VehicleData.NpcVehicleAiType == VehicleAiTypeE.BoatHorizontal
                || VehicleData.NpcVehicleAiType == VehicleAiTypeE.AmbulanceCar)
            {
                AudioController.Instance.PlayAudio(soundRadio, AudioController.ChannelTypeE.Effects);
                AudioController.Instance.PlayAudio(soundSiren, AudioController.ChannelTypeE.Effects);           
            }
            VehiclePhase = DrivePhaseE.DrivingIn;
            ShowWheels();
        }
        public void RoadKill()
        {
            // Runs only while the vehicle is moving in or out.
            if (!CanRoadKill || (VehiclePhase != DrivePhaseE.DrivingIn && VehiclePhase != DrivePhaseE.DrivingOut)) return;

            // Probes a sphere of radius 15 centred 40 units left of and 10 below the vehicle, on
            // layer 9 only.
            var RKPoint = transform.position;
            RKPoint.x -= 40;
            RKPoint.y -= 10;
            var colliders = Physics.OverlapSphere(RKPoint, 15, 1 << 9);
            for (int i = 0; i < colliders.Length; i++)
            {
                // Skips the vehicle's own collider.
                if (gameObject.GetInstanceID() == colliders[i].gameObject.GetInstanceID()) continue;
                var npc = NpcController.GetNpcFromObject(colliders[i].gameObject);
                if (npc != null && !npc.StatusData.IsDead && npc.StatusData.IsKillable && npc.StatusData.IsStunable)
                {
                    // An NPC already stunned or asleep drunk is always killed as an accident, and
                    // its body is replaced by a road blood trace.
                    if (npc.StatusData.IsStuned || npc.StatusData.IsDrunkSleep)
                    {
                        npc.StatusData.KilledWithAccident = true;
                        npc.StatusData.IsReportedToCops = true;
                        npc.StatusData.IsCovered = true;
                        NpcController.KillNpc(npc);
                        npc.ShowHorizontalRoadBloodTraceAndHideBody();
                        continue;
                    }
                    // Random.Range with ints excludes the upper bound, so it yields 0 to 11 and
                    // only 11 passes: a 1 in 12 chance of death, otherwise a stun of 200.
                    if (UnityEngine.Random.Range(0, 12) >= 11)
                    {

                        npc.StatusData.KilledWithAccident = true;
                        npc.StatusData.IsReportedToCops = true;
                        npc.StatusData.IsCovered = true;
                        NpcController.KillNpc(npc);
                        npc.ShowHorizontalRoadBloodTraceAndHideBody();
                    }
                    else
                    {
                        npc.BaseAiComp.StoonNpc(200);
                    }
                }
            }
        }
        public void CheckSpawnedNpcForNull()
        {
            // Acts only in the Spawned phase; an NPC counts as gone when its clip is null or it is
            // dead.
            if (VehiclePhase != DrivePhaseE.Spawned) return;
            var nullNpcContainer = 0;
            NpcSpawnedNpcList.ForEach(e =>
            {
                if (e.GetNpcCompsData().Clip == null || NpcStatusDataController.CompareToStatus(e, NpcStatusDataController.StatusE.IsDead))
                    nullNpcContainer++;
            });
            // With an empty spawned list 0 >= 0 holds, so OnAllSpawnedNpcNull drives out on the
            // first check.
            if (_driveoutCondition == DriveOutConditionE.OnAllSpawnedNpcNull && nullNpcContainer >= NpcSpawnedNpcList.Count)
            {
                DriveOut();
                return;
            }
            // Example: a value of 2 with three spawned NPCs drives out once any two are gone.
            if (_driveoutCondition == DriveOutConditionE.OnCountSpawnedNpcNull && nullNpcContainer >= _driveoutConditionValue)
            {
                DriveOut();
                return;
            }
            if (_driveoutCondition == DriveOutConditionE.OnFirstSpawnedNpcNull && nullNpcContainer >= 1)
            {
                DriveOut();
                return;
            }
        }

        /// <summary>
        /// Activates every spawner whose type is in SpawmNpcTypesList and whose name matches
        /// spawnerName, or any name when it is empty, collecting the NPCs each returns.
        /// </summary>
        public void GenerateNpc()
        {
            foreach (var spawner in NpcSpawnerList)
            {
                foreach (var npcAiType in SpawmNpcTypesList)
                {
                    if (spawner.NpcAiType == npcAiType)
                    {
                        if (spawner.name == spawnerName || spawnerName == string.Empty)
                        {
                            NpcSpawnedNpcList.AddRange(spawner.ActivateSpawn());
                        }
                    }
                }
            }

            // The phase becomes Spawned even if no spawner matched, which enables the drive-out
            // checks.
            VehiclePhase = DrivePhaseE.Spawned;
            if (_driveoutCondition == DriveOutConditionE.ImmediatleyAfterSpawn)
            {
                DriveOut();
            }
            HideWheels();
        }
        /// <summary>
        /// Drops references, empties the owned lists and destroys Clip.
        /// </summary>
        public void Destruct()
        {
            Sirens = null;
            SmokeWheels = null;
            if (SpawmNpcTypesList != null) SpawmNpcTypesList.Clear(); 
            if (NpcSpawnerList != null) NpcSpawnerList.Clear();
            if (_timerList != null) _timerList.Clear();
            VehicleData = null;
            Destroy(Clip);
        }
        public void HideWheels()
        {
            if (wheels != null)
                wheels.SetActive(false);
        }
        public void ShowWheels()
        {
            if (wheels != null)
                wheels.SetActive(true);
        }
        /// <summary>
        /// Each subclass supplies its own leave tween, guarded on VehiclePhase and ending in Reset.
        /// </summary>
        public abstract void DriveOut();
        /// <summary>
        /// Subclasses call this when starting to leave, so the wheels are visible while driving
        /// out.
        /// </summary>
        public void OnStartDriveOut()
        {
            ShowWheels();
        }
    }
}
