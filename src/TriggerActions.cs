/*
 * Turns each trigger action kind into a static no-argument delegate that starts a scripted scene
 * event. GetActionByType only picks the delegate; running it is left to the caller. Most actions
 * ask NpcVehicleController.Instance to drive in a vehicle with a one-element list of NPC AI types,
 * and many then give the returned vehicle a drive-out condition. Others launch a named custom
 * spawner, use a scene object found by type, show a yacht sinking stage, or switch tutorial
 * arrows. The class keeps no state of its own, so each delegate depends on the singletons and
 * scene objects it touches being ready when it is invoked.
 */
using System;
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Objects.YachtSinking;

/// <summary>
/// Every member is static, so no instance of this component is needed to get or run an action.
/// </summary>
public class TriggerActions : MonoBehaviour
{
    /// <summary>
    /// Each value is used only as a key in the switch of GetActionByType. A new value with no case
    /// there quietly maps to the empty action.
    /// </summary>
    public enum TrigerActionType
    {
        RunSWAT,
        TutorialFirstKill,
        TutorialUseTrap,
        FireTruckPassBy,
        RunSpecialAgent,
        RunPestControl,
        RunPlayerBodyguard,
        RunGoGoGirls,
        RunRacer,
        RunDealerSwat,
        RunSecurity,
        RunBikersRiot,
        RunSimpleGirls,
        RunBodyBilders,
        RunBear,
        RunBearKiller,
        RunMerchant,
        RunKillerSoldier,
        RunPizzaMan,
        RunCarnaval,
        RunKonga,
        RunZombie,
        RunTornado,
        RunButcher,
        RunAliens,        
        RunThief,
        RunHotFloor,
        RunRoomFire,
        YachtSinkingStageFirst,
        YachtSinkingStageSecond,
        YachtSinking,        
    }

    /// <summary>
    /// Returns a delegate bound to one of the static methods below without calling it. For example,
    /// RunBear yields RunBearAction, which does nothing until the caller invokes it.
    /// </summary>
    public static Action GetActionByType(TrigerActionType actionType)
    {
        // Starts as a no-op, so a value with no matching case, such as an integer cast outside the
        // enum range, still returns a callable delegate and never null.
        Action action = () => { };
        switch (actionType)
        {
            case TrigerActionType.RunSWAT:
                action = RunSWATAction;
                break;
            case TrigerActionType.TutorialFirstKill:
                action = TutorialFirstKill;
                break;
            case TrigerActionType.TutorialUseTrap:
                action = TutorialUseTrap;
                break;
            case TrigerActionType.FireTruckPassBy:
                action = FireTruckPassBy;
                break;
            case TrigerActionType.RunSpecialAgent:
                action = RunSpecialAgentAction;
                break;
            case TrigerActionType.RunPestControl:
                action = RunPestControlAction;
                break;
            case TrigerActionType.RunPlayerBodyguard:
                action = RunPlayerBodyguardAction;
                break;
            case TrigerActionType.RunGoGoGirls:
                action = RunGoGoGirlsAction;
                break;
            case TrigerActionType.RunRacer:
                action = RunRacerAction;
                break;
            case TrigerActionType.RunDealerSwat:
                action = RunDealerSwatAction;
                break;
            case TrigerActionType.RunSecurity:
                action = RunSecurityAction;
                break;
            case TrigerActionType.RunBikersRiot:
                action = RunBikersRiotAction;
                break;
            case TrigerActionType.RunSimpleGirls:
                action = RunSimpleGirlsAction;
                break;
            case TrigerActionType.RunBodyBilders:
                action = RunBodyBildersAction;
                break;
            case TrigerActionType.RunBear:
                action = RunBearAction;
                break;
            case TrigerActionType.RunBearKiller:
                action = RunBearKillerAction;
                break;
            case TrigerActionType.RunMerchant:
                action = RunMerchantAction;
                break;
            case TrigerActionType.RunKillerSoldier:
                action = RunKillerSoldierAction;
                break;
            case TrigerActionType.RunPizzaMan:
                action = RunPizzaManAction;
                break;
            case TrigerActionType.RunCarnaval:
                action = RunCarnavalAction;
                break;
            case TrigerActionType.RunKonga:
                action = RunKongaAction;
                break;
            case TrigerActionType.RunZombie:
                action = RunZombieAction;
                break;
            case TrigerActionType.RunTornado:
                action = RunTornadoAction;
                break;
            case TrigerActionType.RunButcher:
                action = RunButcherAction;
                break;
            case TrigerActionType.RunAliens:
                action = RunAliensAction;
                break;
            case TrigerActionType.RunThief:
                action = RunThiefAction;
                break;
            case TrigerActionType.RunHotFloor:
                action = RunHotFloorAction;
                break;
            case TrigerActionType.RunRoomFire:
                action = RunRoomFireAction;
                break;
            case TrigerActionType.YachtSinkingStageFirst:
                action = YachtSinkingStageFirstAction;
                break;
            case TrigerActionType.YachtSinkingStageSecond:
                action = YachtSinkingStageSecondAction;
                break;
            case TrigerActionType.YachtSinking:
                action = YachtSinkingAction;
                break;
        }
        return action;
    }

    private static void RunSWATAction()
    {
        // The vehicle subtype and the NPC AI type list are passed separately. The returned vehicle
        // is ignored here, so no drive-out condition is set for the SWAT arrival.
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.SWAT };
        NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.SWAT, aiTypes);
    }

    private static void FireTruckPassBy()
    {
        // Pairs the Fireman vehicle subtype with the Fireman AI type. Being private, it is reached
        // only through GetActionByType.
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.Fireman };
        NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Fireman, aiTypes);
    }

    /// <summary>
    /// Public, like most actions here, so it can be called directly as well as through the returned
    /// delegate.
    /// </summary>
    public static void RunSpecialAgentAction()
    {
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.SpecialAgent };
        NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.SpecialAgent, aiTypes);
        // Runs right after the drive-in request whether or not a vehicle was returned, because the
        // result of DriveInNpcVehicleSub is not checked here.
        AchievementController.Instance.ProcessAchievement(SteamStatsAndAchievements.EClientGameState.CompleteLevelWithFBI);
    }

    public static void RunPestControlAction()
    {
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.PestControl };
        NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.PestControl, aiTypes);
    }

    public static void RunPlayerBodyguardAction()
    {
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.PlayerBodyguard };
        NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.PlayerBodyguard, aiTypes);
    }

    public static void RunGoGoGirlsAction()
    {
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.GoGoGirl };
        var vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.GoGoGirls, aiTypes);
        // The check treats a null vehicle as a possible result. In that case the drive-out
        // condition is simply skipped.
        if (vehicle != null)
        {
            // Sets the vehicle to leave on a timer. The figure 150 is passed unchanged and is the
            // same one every timer-based action in this class uses.
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }

    public static void RunRacerAction()
    {
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.Racer };
        // The vehicle is kept in a local, but no drive-out condition is set for the racer.
        NpcVehicleBaseAi vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Racer, aiTypes);
    }

    public static void RunDealerSwatAction()
    {
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.DealerSwat };
        // Reuses the SWAT vehicle subtype with the DealerSwat AI type. The vehicle kind and the
        // NPC type are chosen independently of each other.
        NpcVehicleBaseAi vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.SWAT, aiTypes);
    }

    public static void RunSecurityAction()
    {
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.Security };
        // Security guards arrive in the PlayerBodyguard vehicle subtype but with the Security AI
        // type, and they leave on the shared timer.
        NpcVehicleBaseAi vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.PlayerBodyguard, aiTypes);
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }

    public static void RunBikersRiotAction()
    {
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.Biker };
        // Biker vehicle subtype with the Biker AI type. RunButcherAction uses the same subtype
        // with a different AI type and a name string.
        NpcVehicleBaseAi vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Biker, aiTypes);
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }

    public static void RunSimpleGirlsAction()
    {
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.SimpleGirls };
        // Same pattern as the other timer-based arrivals, with the SimpleGirls subtype and AI
        // type.
        NpcVehicleBaseAi vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.SimpleGirls, aiTypes);
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }

    public static void RunBodyBildersAction()
    {
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.BodyBilders };
        // Same pattern as the other timer-based arrivals, with the BodyBilders subtype and AI
        // type.
        NpcVehicleBaseAi vehicle =NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.BodyBilders, aiTypes);
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }

    public static void RunBearAction()
    {
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.Creature };
        // Uses the overload with a trailing string. RunBearAction and RunBearKillerAction share
        // the vehicle subtype and the Creature AI type, so the string ("Bear" versus "BearKill")
        // is the only thing that tells them apart.
        NpcVehicleBaseAi vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Bear, aiTypes, "Bear");
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }
    public static void RunBearKillerAction()
    {
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.Creature };
        // Identical to RunBearAction except for the "BearKill" string.
        NpcVehicleBaseAi vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Bear, aiTypes, "BearKill");
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }
    public static void RunMerchantAction()
    {
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.Normal };
        // Merchant, KillerSoldier, PizzaMan, Carnaval and Thief all pass the Normal AI type. Their
        // differences come only from the vehicle subtype and the trailing string.
        NpcVehicleBaseAi vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Merchant, aiTypes, "Merchant");
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }
    public static void RunKillerSoldierAction()
    {
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.Normal };
        // Normal AI type with the KillerSoldier subtype and string, leaving on the shared timer.
        NpcVehicleBaseAi vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.KillerSoldier, aiTypes, "KillerSoldier");
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }
    public static void RunPizzaManAction()
    {
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.Normal };
        // The string passed here ("PizzaSpawner") differs from the subtype name PizzaMan, unlike
        // most actions where the two match.
        NpcVehicleBaseAi vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.PizzaMan, aiTypes, "PizzaSpawner");
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }
    public static void RunCarnavalAction()
    {
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.Normal };
        // Normal AI type with the Carnaval subtype and string, leaving on the shared timer.
        NpcVehicleBaseAi vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Carnaval, aiTypes, "Carnaval");
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }
    public static void RunZombieAction()
    {
        // Involves no vehicle. It starts the custom spawner registered under the name "Zombie"
        // through SpawnerController.Instance.
        SpawnerController.Instance.LaunchCustomSpawner("Zombie");
    }
    public static void RunTornadoAction()
    {
        // Same as RunZombieAction, but it launches the spawner named "Tornado".
        SpawnerController.Instance.LaunchCustomSpawner("Tornado");
    }
    public static void RunButcherAction()
    {
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.Butcher };
        // Arrives in the Biker vehicle subtype but carries the Butcher AI type and the "Butcher"
        // string.
        NpcVehicleBaseAi vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Biker, aiTypes, "Butcher");
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }
    public static void RunThiefAction()
    {
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.Normal };
        // The Thief subtype is paired with the "ThiefSuicide" string and the Normal AI type.
        NpcVehicleBaseAi vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Thief, aiTypes, "ThiefSuicide");
        if (vehicle != null)
        {
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnTimer, 150);
        }
    }
    public static void RunKongaAction()
    {
        // Takes the object registered under RunRoofKonga and triggers it through Use. The lookup
        // result is used directly, so such an object must be in the list when this runs.
        UObjectBase uObj = UObjectsController.GetUObjFromListByType(UObjectBase.ObjectAiTypeE.RunRoofKonga);
        uObj.Use();
        
    }
    public static void RunHotFloorAction()
    {
        // Same lookup-and-use pattern for the NeonFloor object. A matching object must exist.
        UObjectBase uObj = UObjectsController.GetUObjFromListByType(UObjectBase.ObjectAiTypeE.NeonFloor);
        uObj.Use();


    }
    public static void RunRoomFireAction()
    {
        // Same lookup-and-use pattern for the RoomFire object. A matching object must exist.
        UObjectBase uObj = UObjectsController.GetUObjFromListByType(UObjectBase.ObjectAiTypeE.RoomFire);
        uObj.Use();
    }
    public static void RunAliensAction()
    {
        var aiTypes = new System.Collections.Generic.List<NpcAiController.NpcAiTypeE> { NpcAiController.NpcAiTypeE.Alien };
        // Alien AI type with the Aliens subtype and string.
        NpcVehicleBaseAi vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Aliens, aiTypes, "Aliens");
        if (vehicle != null)
        {
            // Unlike the timer-based actions, this vehicle waits for the OnAllSpawnedNpcNull
            // condition, though 150 is still passed as the second argument.
            vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnAllSpawnedNpcNull, 150);
        }
    }
    public static void YachtSinkingStageFirstAction()
    {
        // Shows only the first stage.
        SinkingController.Instance.ShowStage(SinkingController.YachtStage.First);
    }
    public static void YachtSinkingStageSecondAction()
    {
        // Shows only the second stage. Nothing here requires the first stage to have been shown
        // before.
        SinkingController.Instance.ShowStage(SinkingController.YachtStage.Second);
    }
    public static void YachtSinkingAction()
    {
        // The YachtSinking action shows both stages at once through the Both value.
        SinkingController.Instance.ShowStage(SinkingController.YachtStage.Both);
    }

    #region Tutorial
    /// <summary>
    /// First tutorial step: it hides arrow 1, reveals the "Active" and "InfoSign" children of arrow
    /// 3, and reports tutorial event 1. The event is sent only when arrow 3 is found.
    /// </summary>
    private static void TutorialFirstKill()
    {
        // GameObject.Find returns only active objects, so an arrow that is already hidden counts
        // as absent and is skipped.
        GameObject arrow1 = GameObject.Find("TutorialArrow1");
        if (arrow1 != null)
        {
            arrow1.SetActive(false);
        }
        GameObject arrow3 = GameObject.Find("TutorialArrow3");
        if (arrow3 != null)
        {
            // The child lookups are used without a check, so arrow 3 must contain children named
            // "Active" and "InfoSign".
            GameObject arrow3_1 = GOManager.GetChildByName(arrow3, "Active");
            arrow3_1.SetActive(true);
            GameObject arrow3_2 = GOManager.GetChildByName(arrow3, "InfoSign");
            arrow3_2.SetActive(true);
            GameAnalyticsController.PlayTutorialEvent(1);
        }
    }

    /// <summary>
    /// Second tutorial step, following TutorialFirstKill: it hides arrow 3, reveals the "Active"
    /// child of arrow 4, and reports tutorial event 2.
    /// </summary>
    private static void TutorialUseTrap()
    {
        GameObject arrow3 = GameObject.Find("TutorialArrow3");
        if (arrow3 != null)
        {
            // Deactivating arrow 3 also hides the children that TutorialFirstKill turned on. A
            // second call then finds no active arrow 3, so this part does nothing the second time.
            arrow3.SetActive(false);
        }
        GameObject arrow4 = GameObject.Find("TutorialArrow4");
        if (arrow4 != null)
        {
            // Arrow 4 must have an "Active" child, because the result is used without a check.
            // Event 2 fires only when arrow 4 is found active.
            GameObject arrow4_1 = GOManager.GetChildByName(arrow4, "Active");
            arrow4_1.SetActive(true);
            GameAnalyticsController.PlayTutorialEvent(2);
        }
    }
    #endregion
}
