/*
 * Builds level objects from prefabs, attaches a behaviour component chosen by type, and tracks
 * them in lists used for interaction, hint signs, path blocking and teardown. CreateUObj calls
 * Init on first use, loads the prefab from "Objects/", gets its component from GetUObjByType,
 * configures it, and files it either in the furniture list (construction walls, floors and
 * animated objects) or in the interactive list. The use methods scan the interactive list for
 * objects the player is near, and LockBlockedNodes marks the pathfinding nodes covered by an
 * object's "Used" colliders and restarts the NPCs standing on them. DestroyAllUObject destroys and
 * empties the instance lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Objects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Item;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Weapons;
using Assets.Scripts.Workshop;
using UnityEngine;

namespace Assets.Scripts.Controllers.UObjects
{
    [ExecuteInEditMode]
    public class UObjectsController
    {
        /// <summary>
        /// Interactive objects: every created object that is not a construction wall, construction
        /// floor or animated object. Lookups, the use methods and the type-sign methods read only
        /// this list.
        /// </summary>
        private readonly List<UObjectBase> UObjectsList = new List<UObjectBase>();
        /// <summary>
        /// Construction walls, construction floors and animated objects. Read only by GetList and
        /// the destruction methods, so lookups and use calls never see these.
        /// </summary>
        private readonly List<UObjectBase> _furnitureList = new List<UObjectBase>();
        /// <summary>
        /// Filled inside GetUObjByType when a HideBody component is added, before CreateUObj sorts
        /// the object. HideBody is not a static type, so each entry here is also in UObjectsList.
        /// </summary>
        private readonly List<UObjectBase> HideBodyList = new List<UObjectBase>();

        /// <summary>
        /// Scene object named "AssetRoot", found by Init. The rest of the hierarchy is looked up
        /// under it.
        /// </summary>
        private GameObject _assetRoot;
        private GameObject _spawnersContainer;
        /// <summary>
        /// Level/UObjectsContainer. Init moves it to z = -10 and then takes the DynamicZ and
        /// StaticZ children from it.
        /// </summary>
        private GameObject _uObjContainer;
        /// <summary>
        /// Returned by GetDynamicContainer when the game is not in the workshop.
        /// </summary>
        private GameObject _dynamicZContainer;
        /// <summary>
        /// Returned by GetStaticContainer when the game is not in the workshop.
        /// </summary>
        private GameObject _staticZContainer;
        /// <summary>
        /// Set only by Init. CreateUObj checks it, so the first creation in a scene runs Init. Init
        /// itself does not check it, so calling Init again redoes the lookups.
        /// </summary>
        private bool _isInited;


        /// <summary>
        /// Created eagerly. Every static method works on this one instance, so a separate instance
        /// made through the public constructor is never seen by them.
        /// </summary>
        private readonly static UObjectsController _instance = new UObjectsController();
        public static UObjectsController Instance
        {
            get { return _instance; }
        }

        public UObjectsController()
        {

        }

        /// <summary>
        /// Filled through AddTeleportToLockList, which keeps entries unique by reference.
        /// DestroyAllUObject empties it.
        /// </summary>
        private readonly List<UObjectBase> _teleportsToLockList = new List<UObjectBase>();

        /// <summary>
        /// Static list of nodes locked by LockBlockedNodes. Entries build up over calls, and the
        /// same node can be added more than once. Nothing in this class removes entries, so
        /// ChangePathIfNodeBlocked revisits every node recorded so far.
        /// </summary>
        private static List<TargetMono> _blockedNoders = new List<TargetMono>();

        /// <summary>
        /// Needs the scene to contain AssetRoot, then Level, then UObjectsContainer, with children
        /// DynamicZ and StaticZ. The lookups are by exact name.
        /// </summary>
        public static void Init()
        {
            _instance._assetRoot = GameObject.Find("AssetRoot");

            var level = _instance._assetRoot.GetChildByName("Level");
            _instance._uObjContainer = level.GetChildByName("UObjectsContainer");

            // The depth change is applied to the container before its children are read.
            _instance._uObjContainer.SetZ(-10.0f, true);

            _instance._dynamicZContainer = _instance._uObjContainer.GetChildByName("DynamicZ");
            _instance._staticZContainer = _instance._uObjContainer.GetChildByName("StaticZ");


            _instance._isInited = true;
        }


        /// <summary>
        /// Returns null and logs the path when the prefab cannot be loaded. Otherwise it returns
        /// the new component, already registered in one of the lists and with its depth updated
        /// through UpdateZCoord from dynamicContainer, zCoord and layout. The tag defaults to an
        /// empty string.
        /// </summary>
        public static UObjectBase CreateUObj(Vector2 position, string objPath, UObjectBase.ObjectAiTypeE uObjAiType, ItemTemplate.ItemTidE requiredTid, ItemTemplate.ItemTidE spawnedItem, bool dynamicContainer, float zCoord, ObjectLayout layout, string tag = "")
        {
            if (!_instance._isInited)
                Init();

            // The path is relative to a Resources folder. For example, objPath "Doors/Door1" loads
            // "Objects/Doors/Door1".
            var clip = Core.GameObjectManager.GOManager.LoadFromResources("Objects/" + objPath);

            if (clip == null)
            {
                Debug.Log("Clip is null: Objects/" + objPath);
                return null;
            }

            // The component goes onto the loaded clip itself. For HideBody this call also adds the
            // object to HideBodyList.
            var uObj = GetUObjByType(clip, uObjAiType);
            // aiType is set before the component's Init and before the furniture/interactive split
            // below, which reads it.
            uObj.aiType = uObjAiType;


            uObj.Init(clip);

            // The clip is renamed to the resource path after Init, replacing any name it had.
            uObj.Clip.name = objPath;
            uObj.AddTag(tag);
            uObj.SetRequiredItem(requiredTid);
            uObj.SetSpawnedItem(spawnedItem);

            uObj.GetUObjAdditionalParams();

            // Sets a starting z of 90 and unit scale. UpdateZCoord below runs after this and is
            // given the caller's depth arguments.
            uObj.Clip.SetPosition(new Vector3(position.x, position.y, 90f));
            uObj.Clip.SetScale(Vector3.one);
            var colle = uObj.Clip.GetComponent<BoxCollider>();

            // In the editor outside play mode, the clip is linked with a "TestRoot" object, which
            // is created if the scene has none.
            if (!Application.isPlaying)
            {
                var testRoot = GameObject.Find("TestRoot");
                if (testRoot == null)
                    testRoot = new GameObject("TestRoot");

                testRoot.SetParent(uObj.Clip);
            }

            // Construction walls, floors and animated objects go to the furniture list. Every
            // other type goes to the interactive list. For example, a HideBody object ends up in
            // both UObjectsList and HideBodyList.
            if (IsTypeStatic(uObj.aiType) || uObj.aiType == UObjectBase.ObjectAiTypeE.AnimatedObject)
            {
                _instance._furnitureList.Add(uObj);
            } else
            {
                _instance.UObjectsList.Add(uObj);
            }


            // Runs last, after the object is registered.
            uObj.UpdateZCoord(dynamicContainer, zCoord, layout);


            return uObj;
        }

        /// <summary>
        /// True only for ConstructionWall and ConstructionFloor. AnimatedObject returns false here,
        /// even though CreateUObj also files it as furniture.
        /// </summary>
        public static bool IsTypeStatic(UObjectBase.ObjectAiTypeE type)
        {
            return type == UObjectBase.ObjectAiTypeE.ConstructionWall

           || type == UObjectBase.ObjectAiTypeE.ConstructionFloor;
        }


        /// <summary>
        /// Returns the live list, not a copy, so any change a caller makes alters the controller's
        /// state.
        /// </summary>
        public static List<UObjectBase> GetTeleportsToLockList()
        {
            return _instance._teleportsToLockList;
        }

        /// <summary>
        /// Compares by reference with a linear scan. Returns true only when the object was added,
        /// and false when it was already present.
        /// </summary>
        public static bool AddTeleportToLockList(UObjectBase uobj)
        {
            if (_instance._teleportsToLockList.All(e => e != uobj))
            {
                _instance._teleportsToLockList.Add(uobj);
                return true;
            }

            return false;
        }

        /// <summary>
        /// In the workshop, both this and GetStaticContainer return the same WorkshopController
        /// object root.
        /// </summary>
        public static GameObject GetDynamicContainer()
        {

            if (GameController.Instance.IsWorkshop)
                return WorkshopController.Instance.ObjectRoot;

            return _instance._dynamicZContainer;

        }

        public static GameObject GetStaticContainer()
        {

            if (GameController.Instance.IsWorkshop)
                return WorkshopController.Instance.ObjectRoot;

            return _instance._staticZContainer;

        }

        /// <summary>
        /// Maps each type value to the component class added to the clip. Some classes are shared:
        /// ConstructionFloor, ConstructionWall and AnimatedObject all get UObjAnimatedObject, and
        /// Refrigerator gets UObjKillAndHideBodyAi. HideBody is the only case with a side effect.
        /// </summary>
        private static UObjectBase GetUObjByType(GameObject clip, UObjectBase.ObjectAiTypeE uObjAiType)
        {
            switch (uObjAiType)
            {
                case UObjectBase.ObjectAiTypeE.GasTrap:
                    {
                        return clip.AddComponent<UObjGasAi>();
                    }
                case UObjectBase.ObjectAiTypeE.DoorsNormal:
                    {
                        return clip.AddComponent<UObjDoorsAi>();
                    }
                case UObjectBase.ObjectAiTypeE.TreeTrap:
                    {
                        return clip.AddComponent<UObjTreeAi>();
                    }
                case UObjectBase.ObjectAiTypeE.BedCover:
                    {
                        return clip.AddComponent<UObjBedCoverAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Newspaper:
                    {
                        return clip.AddComponent<UObjNewsPaperAi>();
                    }
                case UObjectBase.ObjectAiTypeE.PsychoTrigger:
                    {
                        return clip.AddComponent<UObjPsychoAi>();
                    }
                case UObjectBase.ObjectAiTypeE.BookshelfTrap:
                    {
                        return clip.AddComponent<UObjBookshelfAi>();
                    }
                case UObjectBase.ObjectAiTypeE.FireExTrap:
                    {
                        return clip.AddComponent<UObjFireExAi>();
                    }
                case UObjectBase.ObjectAiTypeE.ElectricBoxTrap:
                    {
                        return clip.AddComponent<UObjElectricBoxAi>();
                    }

                case UObjectBase.ObjectAiTypeE.Window:
                    {
                        return clip.AddComponent<UObjActiveWindowAi>();
                    }
                case UObjectBase.ObjectAiTypeE.ItemSpawner:
                    {
                        return clip.AddComponent<UObjItemSpawnerAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Telephone:
                    {
                        return clip.AddComponent<UObjTelephoneAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Refrigerator:
                    {
                        return clip.AddComponent<UObjKillAndHideBodyAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Hatchway:
                    {
                        return clip.AddComponent<UObjHatchwayAi>();
                    }

                case UObjectBase.ObjectAiTypeE.HideBody:
                    {
                        // The component is registered for ShowHideBodyTraps as soon as it is
                        // added, before CreateUObj finishes setting it up.
                        var aiComponent = clip.AddComponent<UObjHideBodyAi>();
                        _instance.HideBodyList.Add(aiComponent);
                        return aiComponent;
                    }
                case UObjectBase.ObjectAiTypeE.FireBarrelTrap:
                    {
                        return clip.AddComponent<UObjFireBarrelAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Blood:
                    {
                        return clip.AddComponent<UObjBloodAi>();
                    }
                case UObjectBase.ObjectAiTypeE.CarHorisontal:
                    {
                        return clip.AddComponent<CarHorisontalAi>();
                    }
                case UObjectBase.ObjectAiTypeE.CarVertical:
                    {
                        return clip.AddComponent<CarVerticalAi>();
                    }
                case UObjectBase.ObjectAiTypeE.BombWithRemoteControll:
                    {
                        return clip.AddComponent<UObjBombWithRemoteControlAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Summoner:
                    {
                        return clip.AddComponent<UObjSummonerAi>();
                    }
                case UObjectBase.ObjectAiTypeE.InflictDamageTimer:
                    {
                        return clip.AddComponent<UObjInflictDamageTimerAi>();
                    }
                case UObjectBase.ObjectAiTypeE.KillAndHideBodyAfterFall:
                    {
                        return clip.AddComponent<UObjKillAndHideBodyAfterFallAi>();
                    }
                case UObjectBase.ObjectAiTypeE.DoorWithCollider:
                    {
                        return clip.AddComponent<UObjDoorWithColiderAi>();
                    }
                case UObjectBase.ObjectAiTypeE.FireBBQ:
                    {
                        return clip.AddComponent<UObjFireBBQAi>();
                    }
                case UObjectBase.ObjectAiTypeE.AnimatedObject:
                    {
                        return clip.AddComponent<UObjAnimatedObject>();
                    }
                case UObjectBase.ObjectAiTypeE.InflictDamageInstant:
                    {
                        return clip.AddComponent<UObjInflictDamageInstantAi>();
                    }
                case UObjectBase.ObjectAiTypeE.RunRoofKonga:
                    {
                        return clip.AddComponent<UObjRunRoofKongaAi>();
                    }
                case UObjectBase.ObjectAiTypeE.SwimmingPoolEnter:
                    {
                        return clip.AddComponent<UObjSwimmingPoolEnterAi>();
                    }
                case UObjectBase.ObjectAiTypeE.RoofFan:
                    {
                        return clip.AddComponent<UObjRoofFanAi>();
                    }
                case UObjectBase.ObjectAiTypeE.RoofBreach:
                    {
                        return clip.AddComponent<UObjRoofBreachAi>();
                    }
                case UObjectBase.ObjectAiTypeE.RoofBungalow:
                    {
                        return clip.AddComponent<UObjRoofBungalowAi>();
                    }
                case UObjectBase.ObjectAiTypeE.RoofBreakRope:
                    {
                        return clip.AddComponent<UObjRoofBreakRopeAi>();
                    }
                case UObjectBase.ObjectAiTypeE.HorseTrap:
                    {
                        return clip.AddComponent<UObjHorseAi>();
                    }
                case UObjectBase.ObjectAiTypeE.ToiletTrap:
                    {
                        return clip.AddComponent<UObjToiletAi>();
                    }
                case UObjectBase.ObjectAiTypeE.LogsTrap:
                    {
                        return clip.AddComponent<UObjLogsAi>();
                    }
                case UObjectBase.ObjectAiTypeE.PoisonedFood:
                    {
                        return clip.AddComponent<UObjPoisonedFoodAi>();
                    }
                case UObjectBase.ObjectAiTypeE.SawTrap:
                    {
                        return clip.AddComponent<UObjSawAi>();
                    }
                case UObjectBase.ObjectAiTypeE.TowerTrap:
                    {
                        return clip.AddComponent<UObjTowerAi>();
                    }
                case UObjectBase.ObjectAiTypeE.DoorWithColiderLocked:
                    {
                        return clip.AddComponent<UObjDoorWithColiderLockedAi>();
                    }
                case UObjectBase.ObjectAiTypeE.FireTent:
                    {
                        return clip.AddComponent<UObjFireTentAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Campfire:
                    {
                        return clip.AddComponent<UObjCampfireAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Motorcycle:
                    {
                        return clip.AddComponent<UObjMotorcycleAi>();
                    }
                case UObjectBase.ObjectAiTypeE.VegasLamborgini:
                    {
                        return clip.AddComponent<UObjVegasCarAi>();
                    }
                case UObjectBase.ObjectAiTypeE.VegasLamborginiBow:
                    {
                        return clip.AddComponent<UObjVegasCarBow>();
                    }
                case UObjectBase.ObjectAiTypeE.VegasWindow:
                    {
                        return clip.AddComponent<UObjVegasWindow>();
                    }
                case UObjectBase.ObjectAiTypeE.FrightenFire:
                    {
                        return clip.AddComponent<UObjFrightenFireAi>();
                    }
                case UObjectBase.ObjectAiTypeE.SmokeGranade:
                    {
                        return clip.AddComponent<UObjSmokeTrapAi>();
                    }
                case UObjectBase.ObjectAiTypeE.StrunningBomb:
                    {
                        return clip.AddComponent<UObjStunningBombTimerAi>();
                    }
                case UObjectBase.ObjectAiTypeE.LawnMower:
                    {
                        return clip.AddComponent<UObjLawnMowerAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Wire:
                    {
                        return clip.AddComponent<UObjWireAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Panda:
                    {
                        return clip.AddComponent<UObjPandaAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Bull:
                    {
                        return clip.AddComponent<UObjBullAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Water:
                    {
                        return clip.AddComponent<UObjWaterAi>();
                    }
                case UObjectBase.ObjectAiTypeE.BortBreach:
                    {
                        return clip.AddComponent<UObjBortBreachAi>();
                    }
                case UObjectBase.ObjectAiTypeE.SwimmingPoolPipeEnter:
                    {
                        return clip.AddComponent<UObjSwimmingPoolPipeEnterAi>();
                    }
                case UObjectBase.ObjectAiTypeE.NeonFloor:
                    {
                        return clip.AddComponent<UObjNeonFloorAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Trap:
                    {
                        return clip.AddComponent<UObjTrapAi>();
                    }
                case UObjectBase.ObjectAiTypeE.PoisonInjection:
                    {
                        return clip.AddComponent<UObjPoisonInjectionAi>();
                    }
                case UObjectBase.ObjectAiTypeE.SharkAttack:
                    {
                        return clip.AddComponent<UObjSharkAttack>();
                    }
                case UObjectBase.ObjectAiTypeE.TutorialArrow:
                    {
                        return clip.AddComponent<UObjTutorialArrowAi>();
                    }
                case UObjectBase.ObjectAiTypeE.SpotLightLeft:
                    {
                        return clip.AddComponent<SpotLightLeftAi>();
                    }
                case UObjectBase.ObjectAiTypeE.SpotLightRight:
                    {
                        return clip.AddComponent<SpotLightRightAi>();
                    }
                case UObjectBase.ObjectAiTypeE.OutsideVehicleLeftToRight:
                    {
                        return clip.AddComponent<UObjOutsideVehicleLeftToRight>();
                    }
                case UObjectBase.ObjectAiTypeE.OutsideVehicleRightToLeft:
                    {
                        return clip.AddComponent<UObjOutsideVehicleRightToLeft>();
                    }
                case UObjectBase.ObjectAiTypeE.RoomFire:
                    {
                        return clip.AddComponent<UObjRoomFireAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Tornado:
                    {
                        return clip.AddComponent<UObjTornadoAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Sharknado:
                    {
                        return clip.AddComponent<UObjSharknado>();
                    }
                case UObjectBase.ObjectAiTypeE.Shotgun:
                    {
                        return clip.AddComponent<UObjShotgun>();
                    }
                case UObjectBase.ObjectAiTypeE.AcidSmokeTrap:
                    {
                        return clip.AddComponent<UObjAcidSmokeTrapAi>();
                    }
                case UObjectBase.ObjectAiTypeE.HalloweenTorture:
                    {
                        return clip.AddComponent<UObjTorture>();
                    }
                case UObjectBase.ObjectAiTypeE.DoorBus:
                    {
                        return clip.AddComponent<UObjDoorBusAi>();
                    }
                case UObjectBase.ObjectAiTypeE.NinjaSmokeGrenade:
                    {
                        return clip.AddComponent<UObjNinjaSmokeGrenadeAi>();
                    }
                case UObjectBase.ObjectAiTypeE.WoodmanSaw:
                    {
                        return clip.AddComponent<UObjWoodmanSawAi>();
                    }
                case UObjectBase.ObjectAiTypeE.BillBoard:
                    {
                        return clip.AddComponent<UObjBillboardAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Fume:
                    {
                        return clip.AddComponent<UObjFumeAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Escalator:
                    {
                        return clip.AddComponent<UObjEscalatorAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Knight:
                    {
                        return clip.AddComponent<UObjKnightAi>();
                    }
                case UObjectBase.ObjectAiTypeE.YachtWindowsLights:
                    {
                        return clip.AddComponent<UObjYachtWindowsLights>();
                    }
                case UObjectBase.ObjectAiTypeE.PartyBusEnvironment:
                    {
                        return clip.AddComponent<UObjPartyBusEnvironment>();
                    }
                case UObjectBase.ObjectAiTypeE.OutsideVehicleLeftToRightFast:
                    {
                        return clip.AddComponent<UObjOutsideVehicleLeftToRightFast>();
                    }
                case UObjectBase.ObjectAiTypeE.ElectricGate:
                    {
                        return clip.AddComponent<UObjElectricGateAi>();
                    }
                case UObjectBase.ObjectAiTypeE.RobotTrap:
                    {
                        return clip.AddComponent<UObjRobotTrapAi>();
                    }
                case UObjectBase.ObjectAiTypeE.GreenLight:
                    {
                        return clip.AddComponent<UObjGreenLight>();
                    }
                case UObjectBase.ObjectAiTypeE.Hydrant:
                    {
                        return clip.AddComponent<UObjHydrantAi>();
                    }
                case UObjectBase.ObjectAiTypeE.UObjOutsideFlyRightToLeft:
                    {
                        return clip.AddComponent<UObjOutsideFlyRightToLeft>();
                    }
                case UObjectBase.ObjectAiTypeE.ZombieTrap:
                    {
                        return clip.AddComponent<UObjTrapZombieAi>();
                    }
                case UObjectBase.ObjectAiTypeE.AnimatedObjectRandomTime:
                    {
                        return clip.AddComponent<UObjAnimatedObjectRandomTime>();
                    }
                case UObjectBase.ObjectAiTypeE.BusExplosion:
                    {
                        return clip.AddComponent<UObjBusExplosionAi>();
                    }
                case UObjectBase.ObjectAiTypeE.HippyBus:
                    {
                        return clip.AddComponent<UObjHippyBusAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Tentacle:
                    {
                        return clip.AddComponent<UObjTentacleAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Eye:
                    {
                        return clip.AddComponent<UObjEyeAi>();
                    }
                case UObjectBase.ObjectAiTypeE.YachtSmoke:
                    {
                        return clip.AddComponent<UObjYachtSmoke>();
                    }
                case UObjectBase.ObjectAiTypeE.Tank:
                    {
                        return clip.AddComponent<UObjTankAi>();
                    }
                case UObjectBase.ObjectAiTypeE.DestructableBarrier:
                    {
                        return clip.AddComponent<UObjDestructableBarrier>();
                    }
                case UObjectBase.ObjectAiTypeE.Hologram:
                    {
                        return clip.AddComponent<UObjHologramAi>();
                    }
                case UObjectBase.ObjectAiTypeE.SwampMan:
                    {
                        return clip.AddComponent<UObjSwampManAi>();
                    }
                // Construction floors and walls reuse the animated-object component. CreateUObj
                // still places them in the furniture list by type.
                case UObjectBase.ObjectAiTypeE.ConstructionFloor:
                    {
                        return clip.AddComponent<UObjAnimatedObject>();
                    }
                case UObjectBase.ObjectAiTypeE.ConstructionWall:
                    {
                        return clip.AddComponent<UObjAnimatedObject>();
                    }
                case UObjectBase.ObjectAiTypeE.KnightTrap:
                    {
                        return clip.AddComponent<UObjKnightTrapAi>();
                    }
                case UObjectBase.ObjectAiTypeE.SawTrap2:
                    {
                        return clip.AddComponent<UObjSaw2Ai>();
                    }
                case UObjectBase.ObjectAiTypeE.LampOil:
                    {
                        return clip.AddComponent<UObjLampOilAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Tractor:
                    {
                        return clip.AddComponent<UObjTractorAi>();
                    }
                case UObjectBase.ObjectAiTypeE.ToxicBarrel:
                    {
                        return clip.AddComponent<UObjToxicBarrelAi>();
                    }
                case UObjectBase.ObjectAiTypeE.BarrelBear:
                    {
                        return clip.AddComponent<UObjBarrelBearAi>();
                    }
                case UObjectBase.ObjectAiTypeE.TV:
                    {
                        return clip.AddComponent<UObjTVAi>();
                    }
                case UObjectBase.ObjectAiTypeE.TrapActive:
                    {
                        return clip.AddComponent<UObjTrapActiveAi>();
                    }
                case UObjectBase.ObjectAiTypeE.BillBoardActive:
                    {
                        return clip.AddComponent<UObjBillboardActiveAi>();
                    }
                case UObjectBase.ObjectAiTypeE.GasActive:
                    {
                        return clip.AddComponent<UObjGasActiveAi>();
                    }
                case UObjectBase.ObjectAiTypeE.ItemRandomSpawner:
                    {
                        return clip.AddComponent<UObjItemRandomSpawnerAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Gate:
                    {
                        return clip.AddComponent<UObjGateAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Spider:
                    {
                        return clip.AddComponent<UObjSpiderAi>();
                    }
                case UObjectBase.ObjectAiTypeE.Bat:
                    {
                        return clip.AddComponent<UObjBatAi>();
                    }

            }

            // Reached for type values with no case above. No component is added in that case.
            return null;
        }
        /// <summary>
        /// First gathers candidate nodes within twice the object's ActivationRadius, for example 80
        /// units for a radius of 40, and widens to 150 units if none are found. It then locks every
        /// candidate whose position lies inside any BoxCollider on the object's "Used" child.
        /// Afterwards it asks for a pathfinding rescan and restarts the NPCs on recorded nodes.
        /// </summary>
        public static void LockBlockedNodes(UObjectBase obj)
        {

            var activeNoders = GetNodesInRange(obj, 2 * obj.ActivationRadius);

            if (activeNoders.Count == 0)
            {
                activeNoders = GetNodesInRange(obj, 150f);

            }


            // The object must have a child named "Used". It is activated before its colliders are
            // read because Unity reports empty bounds for colliders on inactive objects.
            var nodesTriggers = obj.Clip.GetChildByName("Used");
            nodesTriggers.SetActive(true);
            var cList = nodesTriggers.GetComponents<BoxCollider>();

            foreach (var c in cList)
            {
                foreach (var node in activeNoders)
                {
                    // Bounds are a 3D box, so a node's z must also fall inside the collider's
                    // depth. A node inside two colliders is added to the list twice.
                    if (c.bounds.Contains(node.transform.position))
                    {
                        _blockedNoders.Add(node);
                        node.Masked(true);
                        node.Locked = true;
                    }
                }
            }

            // The rescan request comes before the NPCs restart, so new paths can avoid the locked
            // nodes.
            TargetController.NeedRescanAstar();
            ChangePathIfNodeBlocked();
        }


        /// <summary>
        /// Measures with Vector2.Distance, which ignores z, from the object's raycast position. The
        /// test is strict: a node exactly at the radius is left out. Every target is checked on
        /// each call.
        /// </summary>
        private static List<TargetMono> GetNodesInRange(UObjectBase center, float radius)
        {
            var cntr = center.GetRaycastPosition();
            var list = TargetController
                .GetAllTargets()
                .Where(n => Vector2
                    .Distance(cntr, n.transform.position) < radius)
                .ToList();

            return list;
        }

        /// <summary>
        /// Restarts default behaviour for the NPC on every recorded node, not only the nodes just
        /// locked. Nodes with no NPC or with a dead NPC are skipped.
        /// </summary>
        private static void ChangePathIfNodeBlocked()
        {
            foreach (var node in _blockedNoders)
            {
                if (node.CurrentNpc == null || node.CurrentNpc.StatusData.IsDead)
                    continue;

                node.CurrentNpc.BaseAiComp.LaunchDefaultBeh();
            }
        }

        /// <summary>
        /// Matches by Unity instance ID, and only against UObjectsList, so furniture objects are
        /// never found. A null argument returns null after the scan.
        /// </summary>
        public static UObjectBase GetUObjFromObject(GameObject uObj)
        {
            foreach (var searchObj in _instance.UObjectsList)
            {
                if (uObj != null && searchObj.Clip != null && searchObj.Clip.GetInstanceID() == uObj.GetInstanceID())
                {
                    return searchObj;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first interactive object of that type in creation order, or null. Furniture
        /// types are never found here.
        /// </summary>
        public static UObjectBase GetUObjFromListByType(UObjectBase.ObjectAiTypeE UObjType)
        {
            foreach (var searchObj in _instance.UObjectsList)
            {
                if (searchObj.aiType == UObjType)
                {
                    return searchObj;
                }
            }

            return null;
        }

        /// <summary>
        /// Clears the in-range flag on interactive objects only.
        /// </summary>
        public static void ResetPlayerInRangeForAll()
        {
            foreach (var uObj in _instance.UObjectsList)
            {
                uObj.IsPlayerInRange = false;
            }
        }

        /// <summary>
        /// Uses each interactive object that can be used, has the player in range and has its
        /// required item, and returns how many were used. Null entries are skipped. Each use
        /// reports UseTrap, and uses of objects that are not doors report PassLevelWithoutTraps
        /// with -1.
        /// </summary>
        public static int UseAllInRange()
        {
            var UObjectsCounter = 0;

            // The list count is read again on every pass, so the loop follows the current size of
            // the list.
            for (var index = 0; index < _instance.UObjectsList.Count; index++)
            {
                var uObj = _instance.UObjectsList[index];
                if (uObj == null)
                    continue;

                if (uObj.CanBeUsed() && uObj.IsPlayerInRange && uObj.RequiredItemStatus())
                {
                    uObj.Use();
                    UObjectsCounter++;

                    AchievementController.Instance
                        .ProcessAchievement(SteamStatsAndAchievements.EClientGameState.UseTrap);

                    // Three checks must all pass. For example, a window component with IsDoor
                    // false still skips the second report, because CompareToStatus puts it in the
                    // door group.
                    if (uObj.IsDoor == false && !CompareToStatus(uObj, UObjStatus.door)
                        && !CompareToStatus(uObj, UObjStatus.newspaper))
                    {
                        AchievementController.Instance
                            .ProcessAchievement(SteamStatsAndAchievements.EClientGameState.PassLevelWithoutTraps, -1);
                    }
                }
            }

            return UObjectsCounter;
        }

        /// <summary>
        /// Builds a new list, with interactive objects first and then furniture. The objects
        /// themselves are shared, not copied.
        /// </summary>
        public static List<UObjectBase> GetList()
        {
            var concatList = new List<UObjectBase>(_instance.UObjectsList);
            concatList.AddRange(_instance._furnitureList);

            return concatList;
        }

        /// <summary>
        /// Removes the object from both main lists before destructing it. HideBodyList and the
        /// teleport list keep their entries until DestroyAllUObject.
        /// </summary>
        public static void DestructUObject(UObjectBase uobj)
        {
            if (uobj == null)
                return;

            _instance.UObjectsList.Remove(uobj);
            _instance._furnitureList.Remove(uobj);
            uobj.Destruct();

        }

        public static void DestroyAllUObject()
        {
            // Null entries in UObjectsList are filtered out, and ToList takes a snapshot before
            // any Destruct call runs. The furniture list is walked directly.
            _instance.UObjectsList.Where(e => e != null).ToList().ForEach(e => e.Destruct());
            _instance._furnitureList.ForEach(e => e.Destruct());

            // The lists are cleared only after every object has been destructed. The static
            // _blockedNoders list is not touched here.
            _instance.UObjectsList.Clear();
            _instance._furnitureList.Clear();
            _instance._teleportsToLockList.Clear();
            _instance.HideBodyList.Clear();

        }

        /// <summary>
        /// Shows the type sign only on interactive objects that are not locked.
        /// </summary>
        public static void ShowAllTypeSign()
        {
            _instance.UObjectsList.ForEach(
                e =>
                    {
                        if (e.GetLocked() == false)
                            e.ShowUObjTypeSign();
                    }
                );
        }

        /// <summary>
        /// Hides the sign on every interactive object, locked or not.
        /// </summary>
        public static void HideAllTypeSign()
        {
            _instance.UObjectsList.ForEach(
                e => e.HideUObjTypeSign()
                );
        }

        /// <summary>
        /// When show is true, each hide-body trap plays the trash-sign animation, passed by its
        /// enum name as a string. When show is false, the forced animation is stopped first and
        /// then the type sign is hidden.
        /// </summary>
        public static void ShowHideBodyTraps(bool show)
        {

            if (show)
            {
                _instance.HideBodyList.ForEach(
                    trap =>
                        {
                            trap.ShowForcedUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTrashSign.ToString());
                        });
            }
            else
            {
                _instance.HideBodyList.ForEach(
                      trap =>
                      {
                          trap.HideForcedUObjTypeAnimation();
                          trap.HideUObjTypeSign();
                      });
            }
        }

        /// <summary>
        /// Uses the same three checks as UseAllInRange, and additionally requires the object's
        /// weapon type to be KillAndHideBodyAfterFallAndCarriedBody or HideBody. Unlike
        /// UseAllInRange, the second achievement report here depends only on IsDoor, with no
        /// CompareToStatus checks.
        /// </summary>
        public static int UseAllKillAndHideBodyInRange()
        {
            var UObjectsCounter = 0;

            for (var index = 0; index < _instance.UObjectsList.Count; index++)
            {
                var uObj = _instance.UObjectsList[index];
                if (uObj == null)
                    continue;

                if (uObj.CanBeUsed() && uObj.IsPlayerInRange && uObj.RequiredItemStatus())
                {
                    if (uObj.GetWeapon().WeaponType.Equals(Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody) ||
                        uObj.GetWeapon().WeaponType.Equals(Weapon.WeaponTypeE.HideBody))
                    {
                        uObj.Use();
                        UObjectsCounter++;

                        AchievementController.Instance
                            .ProcessAchievement(SteamStatsAndAchievements.EClientGameState.UseTrap);

                        if (uObj.IsDoor == false)
                            AchievementController.Instance
                                .ProcessAchievement(SteamStatsAndAchievements.EClientGameState.PassLevelWithoutTraps, -1);

                    }

                }
            }

            return UObjectsCounter;
        }


        /// <summary>
        /// Groups used by CompareToStatus. Passing "no" always gives false.
        /// </summary>
        public enum UObjStatus
        {
            no,
            door,
            newspaper,

        }

        /// <summary>
        /// Compares the runtime class name as an exact string, so a subclass with a different name
        /// does not match. The door group covers the component classes created for Window,
        /// SwimmingPoolEnter and SwimmingPoolPipeEnter. A null object gives false.
        /// </summary>
        public static bool CompareToStatus(UObjectBase uObj, UObjStatus status)
        {
            if (uObj == null)
                return false;

            if (status.Equals(UObjStatus.door))
                return uObj.GetType().Name.Equals("UObjActiveWindowAi") ||
                       uObj.GetType().Name.Equals("UObjSwimmingPoolEnterAi") ||
                       uObj.GetType().Name.Equals("UObjSwimmingPoolPipeEnterAi");


            if (status.Equals(UObjStatus.newspaper))
                return uObj.GetType().Name.Equals("UObjNewsPaperAi");

            return false;
        }

    }
}
