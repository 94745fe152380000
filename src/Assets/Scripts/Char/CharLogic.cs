/*
 * Drives the player character each frame: it turns CharController input into movement, attacks,
 * dancing, item use, object use and body pickup, and keeps the world markers and status-bar hints
 * in step with what the player can reach. Init registers five callbacks with FrameCreator, and
 * Destruct removes the same delegates. UpdateControll reads the input flags through StateUpdate
 * and then runs at most one main action per call, in a fixed priority. NpcInteractionsUpdate and
 * SearchUObjectInRange run separately; they clear and then set the per-NPC and per-object "in
 * range", target and sign flags that the rest of the game reads.
 */
using System;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Controllers.Game.TriggerController;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Touch;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.RayCaster;
using Assets.Scripts.Item;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Weapons;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#pragma warning disable 618

namespace Assets.Scripts.Char
{
  /// <summary>
  /// Player-controlled subclass of the NPC AI. It uses the inherited Npc as the controlled
  /// character, and its private flags hold the input captured by the latest StateUpdate.
  /// </summary>
  public class CharLogic : NpcBaseAi
  {

    #region Variables

    /// <summary>
    /// Distance limit for showing the pick-up marker on a body in NpcInteractionsUpdate; it applies
    /// to every player type except Woodman, which never gets the marker.
    /// </summary>
    public const int PICK_UP_BODY_RANGE = 18;
    /// <summary>
    /// Used as the number of ProcessDance calls a dance must last before a nearby NPC is called
    /// over to watch.
    /// </summary>
    public const int MASSACRE_TIMEOUT = 100;
    private int _uObjectUsabilityRadius = 100;

    /// <summary>
    /// Unity CharacterController on the character's clip object; MovementManagement moves the
    /// character only through this component.
    /// </summary>
    private CharacterController _pers;
    private bool _isInit;
    private bool _dance;
    private bool _attack;
    private bool _aiming;
    private bool _sprint;
    private bool _walk;
    private bool _use;
    private bool _pickBody;
    private bool _useItem;
    private float _hor;
    private float _vert;
    /// <summary>
    /// Counts ProcessDance calls during the current dance. StateUpdate sets it back to zero
    /// whenever the dance input is released.
    /// </summary>
    private int _danceTimerCnt;

    /// <summary>
    /// Body chosen by the latest NpcInteractionsUpdate pass, or null; each pass clears it before
    /// scanning.
    /// </summary>
    private NpcBase bodyToPick;
    public tk2dCamera camera;
    /// <summary>
    /// Bounds that UpdateCameraPosition clamps the camera's x and y to.
    /// </summary>
    public float minCameraPositionX = 214;
    public float maxCameraPositionX = 427;
    public float minCameraPositionY = 120;
    public float maxCameraPositionY = 240;
    /// <summary>
    /// Holds the character position from the previous MovementManagement call, so the next call can
    /// measure how far it moved.
    /// </summary>
    private Vector3 _deltaTranslate = Vector3.zero;

    private TouchController _touch;
    private NpcBase spotedBody;

    /// <summary>
    /// These are static, so every instance shares them. Init replaces them with their translated,
    /// upper-case text; pickUpBody is what the status bar shows when a body can be picked.
    /// </summary>
    private static string pickUpBody = "pick up body";
    private static string activate = "activate";

    #endregion

    #region INIT

    /// <summary>
    /// Returns before doing any setup when the NPC has no clip object. In that case _isInit stays
    /// false and no frame callbacks are registered.
    /// </summary>
    public override void Init(NpcBase npc)
    {
      base.Init(npc);

      if (Npc.GetNpcCompsData().Clip == null) return;
      Npc.ParamsData.IsCharController = true;
      // Reuses an existing CharacterController on the clip, or adds one, so calling Init again
      // does not stack a second component.
      _pers = Npc.GetNpcCompsData().Clip.GetComponent<CharacterController>() ??
              Npc.GetNpcCompsData().Clip.AddComponent<CharacterController>();
      Npc.SetHighLight(true);
      _isInit = true;
      Npc = npc;
      CharController.Init();
      _touch = new TouchController(this);
      pickUpBody = Lang.Transl(pickUpBody).ToUpper();
      activate = Lang.Transl(activate).ToUpper();
      CharController.keyPressSequence = String.Empty;

      // The numeric argument differs per callback (0.3, 0.22, 0). Destruct must remove each of
      // these same delegates, including the one bound to this _touch instance.
      FrameCreator.AddNormal(NpcInteractionsUpdate, 0.3f, false);
      FrameCreator.AddNormal(_touch.TouchUpdate, 0, false);
      FrameCreator.AddNormal(SearchUObjectInRange, 0.22f, false);
      FrameCreator.AddNormal(UpdateControll, 0, false);
      FrameCreator.AddNormal(CharController.UpdateCode, 0, false);
      return;
    }

    #endregion

    #region Update

    /// <summary>
    /// Runs in three stages: first it clears every object's in-range flag and hides the
    /// interaction, item and touch menus. It then looks for a usable object and marks it. Last, it
    /// shows the status-bar hints for inventory items. When the player lacks CanUseUObject, the
    /// method returns after the first stage, so all hints stay hidden.
    /// </summary>
    public void SearchUObjectInRange()
    {
      UObjectsController.ResetPlayerInRangeForAll();
      GameController.Instance.GetStatusBarConroller().HideIteractionSign();
      GameController.Instance.GetStatusBarConroller().HideItemSign();

      if (TouchGuiController.IsInited)
      {
        TouchGuiController.HideUObjectMenu();
      }

      if (!NpcStatusDataController.CompareToStatus(Npc, NpcStatusDataController.StatusE.CanUseUObject)) return;
      var source = Npc.GetReyCastPosition();
      // Collects colliders within the search radius, filtered by layer mask 256.
      var targets = Physics.OverlapSphere(source, Npc.ParamsData.SearchUseObjectRadius, 256);
      UObjectBase bestView = null;

      for (int i = 0; i < targets.Length; i++)
      {
        var target = UObjectsController.GetUObjFromObject(targets[i].gameObject);

        if (target == null)
        {
          continue;
        }

        // An object closer than 10 units is accepted without a line-of-sight check. A farther one
        // must be reachable by a raycast against layer mask 2304.
        var isTooClose = Vector2.Distance(target.GetReyCastPosition(), Npc.GetReyCastPosition()) < 10;
        var canPing = RaycastHelper.RaycastPingOneObject(source, target.GetReyCastPosition(),
          targets[i].transform, 2304);

        // Takes the first usable object in the order OverlapSphere returns, not the nearest one.
        // The break makes only that one object the candidate.
        if (target.CanBeUsed() && (isTooClose || canPing))
        {
          bestView = target;
          if (TouchGuiController.TouchControll)
          {
            TouchGuiController.ShowUObjectMenu(bestView);
          }
          break;
        }
      }

      if (bestView != null)
      {
        // A player who cannot use traps may only interact with doors. For any other object this
        // returns before the in-range flag is set and before CheckItems runs, so item hints stay
        // hidden this pass.
        if (!Npc.StatusData.CanUseTraps &&
            !UObjectsController.CompareToStatus(bestView, UObjectsController.UObjStatus.door)) return;

        bestView.IsPlayerInRange = true;

        // Trigger objects are marked as in range but show no status-bar sign.
        if (!bestView.IsTrigger)
        {
          // While the player carries a body, objects with a hide-body weapon type show the
          // body-specific sign. Every other case shows the normal sign.
          if (Npc.StatusData.CarriedBody != null)
          {
            if (bestView.GetWeapon().WeaponType.Equals(Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody) ||
                bestView.GetWeapon().WeaponType.Equals(Weapon.WeaponTypeE.HideBody))
            {
              GameController.Instance.GetStatusBarConroller().HideIteractionSign();
              GameController.Instance.GetStatusBarConroller().ShowIteractionBodySign(bestView.StatusBarText);
            }
            else
            {
              GameController.Instance.GetStatusBarConroller().ShowIteractionSign(bestView.StatusBarText);
            }
          }
          else
          {
            GameController.Instance.GetStatusBarConroller().ShowIteractionSign(bestView.StatusBarText);
          }
        }
      }

      CheckItems();
    }

    /// <summary>
    /// Picks up the body offered by NpcController if there is one and the player may pick bodies.
    /// When no body is offered, it tries the kill-and-hide objects in range instead, and if none
    /// was used, it puts down the carried body and hides the hide-body trap markers. If a body is
    /// offered but PlayerCanPickBody fails, nothing happens.
    /// </summary>
    public void PickBodyInRange()
    {
      if (!NpcStatusDataController.CompareToStatus(Npc, NpcStatusDataController.StatusE.CanUseUObject)) return;

      var npc = NpcController.GetBodytoPick();

      if (npc != null)
      {
        if (NpcStatusDataController.CompareToStatus(Npc, NpcStatusDataController.StatusE.PlayerCanPickBody))
        {
          PickBodyActByPlayer(npc);
        }
      }
      else
      {
        int result = UseKillAndHideBodyInRange();

        if (result == 0)
        {
          LieDownBodyAndRestoreSpeed();
          UObjectsController.ShowHideBodyTraps(false);
        }
      }
    }

    /// <summary>
    /// Hellsing version of the pickup. A body close by is picked up directly; a farther one is
    /// fetched by the hellhound; with no body, or without pickup permission, the kill-and-hide
    /// fallback runs as in PickBodyInRange.
    /// </summary>
    public void PickBodyInRangeHellsing()
    {
      if (!NpcStatusDataController.CompareToStatus(Npc, NpcStatusDataController.StatusE.CanUseUObject))
      {
        return;
      }

      var npcs = NpcController.GetBodytoPickList();
      // Removes the player itself from the candidates by instance id, so it can never be chosen as
      // a body.
      npcs.RemoveAll(e => e.GetinstId() == Npc.GetinstId());

      if (npcs.Count <= 0 || !NpcStatusDataController.CompareToStatus(Npc, NpcStatusDataController.StatusE.PlayerCanPickBody))
      {
        Debug.Log("3");
        int result = UseKillAndHideBodyInRange();

        if (result == 0)
        {
          LieDownBodyAndRestoreSpeed();
          UObjectsController.ShowHideBodyTraps(false);
        }

        return;
      }

      // Sorts by distance so that index 0 is the nearest body. For example, with bodies at 6 and
      // 25 units the player picks the one at 6; with bodies at 15 and 25, the hellhound is sent
      // instead.
      npcs = npcs.OrderBy(o => Vector3.Distance(Npc.GetReyCastPosition(), o.GetReyCastPosition())).ToList();

      if (Vector3.Distance(Npc.GetReyCastPosition(), npcs[0].GetReyCastPosition()) < 10)
      {
        Debug.Log("1");
        PickBodyActByPlayer(npcs[0]);
      }
      else
      {
        var hell = NpcController.GetHellhound();
        Debug.Log("2");

        if (hell != null && hell.BaseAiComp != null)
        {
          // Stops the hellhound's running chains before loading the pickup tree, so the new
          // behaviour does not run alongside the old one.
          hell.BaseAiComp.StopAllChains();
          BehaviourController.LoadAndRunTree(hell.BaseAiComp, BehaviourController.TreeBehE.PickBodyHellhound);
        }
      }
    }

    /// <summary>
    /// Returns the result of UseAllInRange, or 0 when the player lacks CanUseUObject. A result of 0
    /// also hides the hide-body trap markers.
    /// </summary>
    public int UseInRange()
    {
      if (!NpcStatusDataController.CompareToStatus(Npc, NpcStatusDataController.StatusE.CanUseUObject)) return 0;
      var result = UObjectsController.UseAllInRange();

      if (result == 0)
      {
        UObjectsController.ShowHideBodyTraps(false);
      }

      return result;
    }

    /// <summary>
    /// Works like UseInRange but only for kill-and-hide objects. PickBodyInRange and
    /// PickBodyInRangeHellsing use a 0 result as the cue to put the carried body down.
    /// </summary>
    public int UseKillAndHideBodyInRange()
    {
      if (!NpcStatusDataController.CompareToStatus(Npc, NpcStatusDataController.StatusE.CanUseUObject)) return 0;
      var result = UObjectsController.UseAllKillAndHideBodyInRange();

      if (result == 0)
      {
        UObjectsController.ShowHideBodyTraps(false);
      }

      return result;
    }

    /// <summary>
    /// Main per-frame control step. Markers are reset first, and sprinting is cleared before the
    /// guard, so a blocked frame never leaves the sprint flag set. The main action is chosen in the
    /// order attack, aiming, dance, item use, walk, stand. Use and body pickup are handled after
    /// that, regardless of which action ran.
    /// </summary>
    private void UpdateControll()
    {
      UObjectsController.HideAllTypeSign();

      if (!GameController.Instance.IsWinGame)
      {
        Npc.ActivateWinStar(false);
      }

      Npc.StatusData.IsSprinting = false;
      var isWalking = false;

      if (!_isInit || Npc == null || Npc.GetNpcCompsData().AnimatorComp == null ||
          !GameController.Instance.PlayerCanControll || Npc.StatusData.IsDead || GameController.Instance.Paused ||
          GameController.Instance.IgnoreControllCheck
          || GameController.Instance.IsLoosedGame || Npc.StatusData.IsStuned || Npc.StatusData.IsExhausted)
      {
        // Clears the flag here, so IgnoreControllCheck only blocks the single call that sees it.
        GameController.Instance.IgnoreControllCheck = false;
        if (Npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Woodman)
        {
          Npc.StartSawFlaresEmmiter(false);
        }
        return;
      }

      StateUpdate();
      Npc.StatusData.IsSprinting = _sprint;

      // A Hellsing sprinting with more than 5 sprint charge keeps invisibility: the existing
      // effect is refreshed, or a new one is added.
      if (Npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Hellsing && Npc.StatusData.IsSprinting &&
          Npc.ParamsData.GetSprintCharge() > 5)
      {
        StatusEffectData invis = StatusEffectController.GetInList(Npc,
          StatusEffectData.EffectTidE.InvisibleHellsing);

        if (invis != null)
        {
          invis.RefreshDuration();
        }
        else
        {
          StatusEffectController.AddUnique(Npc, StatusEffectData.EffectTidE.InvisibleHellsing);
        }
      }

      // Sprint effects: a sprinting Hellsing drains charge here. Any other character that is not
      // walking recovers, and one walking without sprinting recovers slowly. A non-Hellsing that
      // walks while sprinting gets SprintRun only in the walk branch below.
      if (Npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Hellsing && Npc.StatusData.IsSprinting)
      {
        StatusEffectController.AddUnique(Npc, StatusEffectData.EffectTidE.SprintRun);
      }
      else if (!_walk)
      {
        StatusEffectController.AddUnique(Npc, StatusEffectData.EffectTidE.SprintRecover);
      }
      else if (!_sprint)
      {
        StatusEffectController.AddUnique(Npc, StatusEffectData.EffectTidE.SprintSlowRecover);
      }

      if (_attack)
      {
        if (Npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Girl)
        {
          GirlAttackAction();
        }
        else
        {
          RegularAttackAction();
        }
      }
      else if (_aiming)
      {
        StandAction();
        UObjectsController.ShowAllTypeSign();
      }
      else if (_dance && Npc.StatusData.CarriedBody == null)
      {
        ProcessDance();
        Npc.ActivateWinStar(true);
      }
      else if (_useItem)
      {
        UseInventoryItem();
      }
      else if (_walk)
      {
        if (_sprint)
        {
          StatusEffectController.AddUnique(Npc, StatusEffectData.EffectTidE.SprintRun);
        }

        isWalking = true;
        Npc.SetHighLight(false);

        if (Npc.StatusData.IsMassacreMode)
        {
          Npc.LaunchAnimation(NpcBase.AnimationTypeE.Walk2);
        } 
        else if (Npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Hellsing && Npc.StatusData.Invisible)
        {
          Npc.LaunchAnimation(NpcBase.AnimationTypeE.StealthWalk);
        }
        else
        {
          Npc.LaunchAnimation(NpcBase.AnimationTypeE.Walk);
        }

        MovementManagement();

        if (Npc.StatusData.CarriedBody != null)
        {
          // Keeps the carried body in its picked-up loop animation while walking; when standing,
          // the check near the end of this method stops its animator instead.
          Npc.StatusData.CarriedBody.LaunchAnimation(NpcBase.AnimationTypeE.PickedLoop);
        }
      }
      else
      {
        StandAction();
      }

      if (_use)
      {
        UseInRange();
        Npc.SetHighLight(false);
      }

      if (_pickBody)
      {
        if (Npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Hellsing)
        {
          PickBodyInRangeHellsing();
        }
        else
        {
          PickBodyInRange();
        }
      }

      if (!isWalking && Npc.StatusData.CarriedBody != null)
      {
        Npc.StatusData.CarriedBody.GetNpcCompsData().AnimatorComp.Stop();
      }

      // The saw flares run only for a Woodman whose current clip is the Walk animation. Every
      // other case switches them off.
      Npc.StartSawFlaresEmmiter(Npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Woodman &&
                                Npc.GetNpcCompsData().AnimatorComp.CurrentClip != null &&
                                Npc.GetNpcCompsData().AnimatorComp.CurrentClip.name ==
                                NpcBase.AnimationTypeE.Walk.ToString());
    }

    /// <summary>
    /// Skips the call while any attack or kick clip is playing, so a held attack input does not
    /// restart the animation. A victim that can be stunned gets a low kick; any other case falls
    /// back to RegularAttackAction.
    /// </summary>
    private void GirlAttackAction()
    {
      if (Npc.GetNpcCompsData().AnimatorComp.IsPlaying("Attack") ||
          Npc.GetNpcCompsData().AnimatorComp.IsPlaying("Attack2") ||
          Npc.GetNpcCompsData().AnimatorComp.IsPlaying("Attack3") ||
          Npc.GetNpcCompsData().AnimatorComp.IsPlaying("LowKick")) return;

      var victim = DamageController.AvailableVictim(Npc.CurrWeapon, Npc.GetReyCastPosition(), Npc);

      if (!NpcStatusDataController.CompareToStatus(victim, NpcStatusDataController.StatusE.CanBeStunned))
      {
        RegularAttackAction();
      }
      else
      {
        Npc.LaunchAnimation(NpcBase.AnimationTypeE.LowKick);
        // Runs at the animation event. It raises the victim's suspicion by 35 and briefly swaps in
        // the stun weapon so AttackAction deals stun damage. It restores the saved weapon only
        // after clearing both callbacks, so later attacks use the normal weapon again.
        Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = (a, b, c) =>
        {
          var currWeaponSave = Npc.CurrWeapon;
          NpcController.ChangeSuspicionVal(victim, 35);
          Npc.CurrWeapon = new Weapon(Weapon.WeaponTypeE.GirlStunAttack, default(Vector2));
          AttackAction();
          Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;
          Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = null;
          Npc.CurrWeapon = currWeaponSave;
        };

        Npc.SetHighLight(false);
      }
    }

    private void RegularAttackAction()
    {
      if (Npc.GetNpcCompsData().AnimatorComp.IsPlaying("Attack") ||
          Npc.GetNpcCompsData().AnimatorComp.IsPlaying("Attack2") ||
          Npc.GetNpcCompsData().AnimatorComp.IsPlaying("Attack3") ||
          Npc.GetNpcCompsData().AnimatorComp.IsPlaying("LowKick")) { return; }

      string clip = NpcBase.AnimationTypeE.Attack.ToString();

      // Random.Range with int bounds excludes the upper bound, so it returns 0 or 1. A Woodman
      // therefore uses Attack3 on half of its attacks.
      if (Npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Woodman &&
          UnityEngine.Random.Range(0, 2) > 0)
      {
        clip = NpcBase.AnimationTypeE.Attack3.ToString();
      }

      var parsedClip =
        (NpcBase.AnimationTypeE)Enum.Parse(typeof(NpcBase.AnimationTypeE), clip);
      Npc.LaunchAnimation(parsedClip);
      // Damage is applied at the animation event rather than at launch, and the handlers clear
      // themselves so one swing hits only once.
      Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = (a, b, c) =>
      {
        AttackAction();
        Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;
        Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = null;
      };

      Npc.SetHighLight(false);
    }

    /// <summary>
    /// Applies the weapon's damage at the character's position and then reacts to LastVictim. A cop
    /// makes cops target the player; a special NPC that is awake and not a bodyguard turns into an
    /// aggressive witness targeting the player; a hibernation attack triggers killer reactions in
    /// bystanders; and any kill sends the kill notifications, lights, trigger, achievement and
    /// scream.
    /// </summary>
    private void AttackAction()
    {
      DamageController.PlayDamageInPosition(Npc.GetReyCastPosition(), Npc.CurrWeapon, Npc);

      if (Npc.CurrWeapon.LastVictim != null)
      {
        Npc.AddLog(Npc.CurrWeapon.LastVictim.GetNpcCompsData().Clip.name);

        if (Npc.CurrWeapon.LastVictim.StatusData.IsCop)
        {
          Npc.AddLog("Change cop curr target to us");
          NpcController.Instance.ChangeCopCurrTarget(NpcController.GetPlayer());
        }
        else if (Npc.CurrWeapon.LastVictim.StatusData.IsSpecial &&
                 !Npc.CurrWeapon.LastVictim.StatusData.IsDead &&
                 !Npc.CurrWeapon.LastVictim.StatusData.IsBodyguard &&
                 !Npc.CurrWeapon.LastVictim.StatusData.IsStuned)
        {
          Npc.AddLog("Launch kick reaction to all special");
          BehaviourController.LoadAndRunTree(Npc.CurrWeapon.LastVictim.BaseAiComp,
            BehaviourController.TreeBehE.AggressiveWitness);
          var list = new List<NpcBaseAi>();
          list.Add(Npc.BaseAiComp);
          Npc.CurrWeapon.LastVictim.BaseAiComp.BehaviourTree.SetVariableValue("Target", list);
        }
        else if (Npc.CurrWeapon.WeaponType == Weapon.WeaponTypeE.HibernationAttack)
        {
          // Bystanders are NPCs that are not the player, not special, static, dead, stunned,
          // asleep, arrested, alerted or calling cops, and that carry no one. Of these, only NPCs
          // within 50 units react.
          var npcs = NpcController.GetNpcList().Where(npc => !npc.StatusData.IsArrested &&
              !npc.StatusData.IsDrunkSleep && !npc.StatusData.IsStuned && !npc.StatusData.IsCallingCops &&
              !npc.StatusData.IsPlayer && !npc.StatusData.IsAlerted && !npc.StatusData.IsStatic &&
              !npc.StatusData.IsDead && !npc.StatusData.IsSpecial && npc.StatusData.CarryingNpc == null).ToList();

          npcs.RemoveAll(npc => Vector3.Distance(npc.GetNpcCompsData().Clip.transform.position,
                                  Npc.GetNpcCompsData().Clip.transform.position) > 50);

          npcs.ForEach(npc =>
          {
            npc.BaseAiComp.ReactionOnKiller(Npc);
          });
        }
        else if (Npc.CurrWeapon.KilledCount > 0)
        {
          if (Npc.CurrWeapon.LastVictim.StatusData.IsDead)
          {
            GameController.Instance.NotifyKillNpc(Npc.CurrWeapon.LastVictim);
          }

          AlienFXLightsController.Instance.PlayKillLight();
          TriggerController.Instance.ProcessTriggerListener("kill", string.Empty, 1);
          AchievementController.Instance.ProcessAchievement(SteamStatsAndAchievements.EClientGameState.Kill);
          AudioController.Instance.PlayAudio(Npc.CurrWeapon.LastVictim.GetVictimScream(),
            AudioController.ChannelTypeE.Effects);

          // Sets the scream's sound properties at the player's position, using the values 100 and
          // 50.
          AudioController.Instance.SetSoundProps(Npc.CurrWeapon.LastVictim.GetVictimScream(),
            Npc.GetNpcCompsData().Clip.transform.position, 100, 50);
        }
      }
    }

    /// <summary>
    /// CheckHideNinja runs first because it sets NearWall and may launch the Special animation. A
    /// Ninja near a wall keeps that animation instead of being reset to Stand.
    /// </summary>
    private void StandAction()
    {
      CheckHideNinja();
      if (Npc.StatusData.PlayerType.Equals(NpcStatusData.PlayerTypeE.Ninja))
      {
        if (!Npc.StatusData.NearWall)
        {
          Npc.LaunchAnimation(NpcBase.AnimationTypeE.Stand);
        }
      }
      else if (Npc.StatusData.PlayerType.Equals(NpcStatusData.PlayerTypeE.Woodman) &&
               Npc.StatusData.IsMassacreMode)
      {
        Npc.LaunchAnimation(NpcBase.AnimationTypeE.Stand2);
      }
      else if (Npc.StatusData.PlayerType.Equals(NpcStatusData.PlayerTypeE.Hellsing) &&
               Npc.StatusData.Invisible)
      {
        Npc.LaunchAnimation(NpcBase.AnimationTypeE.StealthStand);
      }
      else
      {
        Npc.LaunchAnimation(NpcBase.AnimationTypeE.Stand);
      }
    }

    /// <summary>
    /// Each call counts one step of the dance. Once the count reaches MASSACRE_TIMEOUT, it looks
    /// for the nearest suitable NPC and calls it to watch.
    /// </summary>
    private void ProcessDance()
    {
      AlienFXLightsController.Instance.PlayDanceLight();
      Npc.LaunchAnimation(NpcBase.AnimationTypeE.Dance);
      Npc.SetHighLight(false);

      _danceTimerCnt++;

      if (_danceTimerCnt >= MASSACRE_TIMEOUT)
      {
        float dist = float.PositiveInfinity;
        NpcBase result = null;
        // Candidates lie within radius 80 and have CanBeSummonedByDance. Only those currently
        // playing Stand or Talk are considered, and the nearest by 2D distance wins.
        var npcs = NpcController.GetNearbyNpcList(Npc, 80, NpcStatusDataController.StatusE.CanBeSummonedByDance, true,
          true);

        foreach (var npc in npcs)
        {
          if (npc.GetNpcCompsData().AnimatorComp.CurrentClip != null)
          {
            if (npc.GetNpcCompsData().AnimatorComp.CurrentClip.name == NpcBase.AnimationTypeE.Stand.ToString() ||
                npc.GetNpcCompsData().AnimatorComp.CurrentClip.name == NpcBase.AnimationTypeE.Talk.ToString())
            {
              var curDist = Vector2.Distance(npc.GetReyCastPosition(), Npc.GetReyCastPosition());
              if (curDist < dist)
              {
                dist = curDist;
                result = npc;
              }
            }
          }
        }

        // The counter resets only when a watcher is found. Otherwise it stays at or above the
        // threshold, and the search repeats on every later call.
        if (result != null)
        {
          _danceTimerCnt = 0;
          BehaviourController.LoadAndRunTree(result.BaseAiComp, BehaviourController.TreeBehE.DanceWatcherBeh);
          NpcParamsData.IncreaseDanceWatchCnt(result);
          // Clears CanReactToDance on the chosen NPC and passes its updated watch count to the
          // tree as SpotCnt.
          result.StatusData.CanReactToDance = false;
          result.BaseAiComp.BehaviourTree.SetVariableValue("SpotCnt", result.ParamsData.GetDanceWatchCnt());
        }
      }
    }

    /// <summary>
    /// Copies the CharController input into the private flags, after applying the game's
    /// permissions: attack and use need the game to allow them, sprint is off in massacre mode, and
    /// item use needs the character not to be exhausted and not carrying a body.
    /// </summary>
    private void StateUpdate()
    {
      if ((Npc == null) || (Npc.GetNpcCompsData().AnimatorComp == null))
        return;
      _attack = CharController.Attack && GameController.Instance.PlayerCanAttack;
      _aiming = CharController.SuspDetect;
      _sprint = CharController.Sprint && !Npc.StatusData.IsMassacreMode;
      _dance = CharController.Dance;

      if (!_dance)
      {
        _danceTimerCnt = 0;
      }

      _use = CharController.Use && GameController.Instance.PlayerCanUse;
      _pickBody = CharController.PickBody;
      _useItem = CharController.UseItem && !Npc.StatusData.IsExhausted && Npc.StatusData.CarriedBody == null;
      _walk = CharController.Walk;

      // While not walking, the last force becomes a unit vector in the facing direction, (-1,0)
      // when flipped, so it still points the way the character faces.
      if (!_walk)
      {
        if (Npc.StatusData.IsFlipped)
        {
          Npc.ParamsData.SetLastForce(new Vector2(-1f, 0f));
        }
        else
        {
          Npc.ParamsData.SetLastForce(new Vector2(1f, 0f));
        }
      }
    }

    /// <summary>
    /// Moves at walk speed times Time.deltaTime along the normalised stick direction, so diagonals
    /// are no faster than straight moves. Input magnitudes below 0.2 are ignored as a dead zone.
    /// For example, (0.1,0.1) has magnitude of about 0.14 and does not move the character.
    /// </summary>
    private void MovementManagement()
    {
      var moveSpeed = Npc.ParamsData.GetSpeedByTid(NpcParamsData.SpeedE.Walk) * Time.deltaTime;
      _hor = CharController.Hor;
      _vert = CharController.Vert;

      if (CharController.Walk)
      {
        // Faces the character by the horizontal input's sign. Zero keeps the current facing.
        if (_hor > 0)
        {
          Npc.Flipped(false);
        }
        else if (_hor < 0)
        {
          Npc.Flipped(true);
        }

        Npc.ParamsData.SetLastForce(new Vector2(_hor, _vert));

        // Sets the animation frame rate from the distance moved since the previous call, times 20,
        // clamped to 5..10. For example, 0.4 units gives 8 fps, 0.1 gives 2 and is clamped to 5,
        // and 1 gives 20 and is clamped to 10.
        _deltaTranslate = Npc.GetNpcCompsData().Clip.transform.position - _deltaTranslate;
        Npc.GetNpcCompsData().AnimatorComp.ClipFps =
          Mathf.Clamp(_deltaTranslate.magnitude * 20f, 5f, 10f);
        _deltaTranslate = Npc.GetNpcCompsData().Clip.transform.position;

        if (new Vector3(_hor, _vert, 0).magnitude >= 0.2f)
        {
          _pers.Move(new Vector3(_hor, _vert, 0).normalized * moveSpeed);
        }
      }
    }

    /// <summary>
    /// Rebuilds every NPC's marker flags on each pass. All flags and the face tint are cleared
    /// first, so only NPCs still in range keep them. The target and the pickable body are the first
    /// match in list order, not the nearest one.
    /// </summary>
    public void NpcInteractionsUpdate()
    {
      NpcBase npcToKill = null;
      bodyToPick = null;

      GameController.Instance.GetStatusBarConroller().HideIteractionBodySign();
      var allnpc = NpcController.GetNpcList();

      foreach (var npc in allnpc)
      {
        if (npc == null)
        {
          Debug.Log("npc null");
          continue;
        }

        npc.StatusData.PlayerInRange = false;
        npc.StatusData.IsWitnessSign = false;
        npc.StatusData.IsTarget = false;
        npc.StatusData.ShowPickSign = false;
        npc.StatusData.ShowSuspSign = false;
        npc.Face.color = Color.white;

        // The flags are cleared before this check, so while control is off all markers stay
        // hidden.
        if (!GameController.Instance.PlayerCanControll) continue;
        var dist = Vector2.Distance(Npc.GetReyCastPosition(), npc.GetReyCastPosition());

        if (_aiming && NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.CanShowSuspicion) &&
            npc.StatusData.SuspVal > 0 && !npc.StatusData.IsDrunkSleep)
        {
          npc.StatusData.ShowSuspSign = true;
        }

        if ((Npc == null) || (npc.GetNpcCompsData().Clip == null))
          continue;
        float increasedReyCastRange = 10;

        // Within 10 units an NPC always counts as in range. Farther NPCs also need a raycast hit
        // against layer mask 6656.
        if (dist >= increasedReyCastRange &&
            !RaycastHelper.RaycastPingOneObject(Npc.GetReyCastPosition(), npc.GetReyCastPosition(),
              npc.GetNpcCompsData().Clip.transform, 6656))
        {
          continue;
        }

        npc.StatusData.PlayerInRange = true;

        if (_aiming && npcToKill == null && DamageController.CanReachNpc(Npc, npc) &&
            NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.CanBeKilled))
        {
          npcToKill = npc;
          npcToKill.StatusData.IsTarget = true;
        }

        float minPickUpBodyRange = PICK_UP_BODY_RANGE;

        // Woodman never gets a body pick-up marker.
        if (Npc.StatusData.PlayerType != NpcStatusData.PlayerTypeE.Woodman)
        {
          if (NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.CanBePickedByPlayer) &&
              NpcStatusDataController.CompareToStatus(Npc, NpcStatusDataController.StatusE.PlayerCanPickBody) &&
              dist < minPickUpBodyRange && bodyToPick == null)
          {
            npc.StatusData.ShowPickSign = true;
            npc.Face.color = Color.green;
            bodyToPick = npc;
            GameController.Instance.GetStatusBarConroller().ShowIteractionBodySign(pickUpBody);
          }
        }

        // Witness markers show only while aiming, for NPCs that can see others and are within
        // their own spot-killer radius of the player.
        if (_aiming && NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.CanSeeOtherNpc) &&
            dist < npc.ParamsData.GetSpotKillerRadius())
        {
          npc.StatusData.IsWitnessSign = true;
        }
      }
    }

    /// <summary>
    /// With a baton or sword, the weapon item is used at the BatonAttack animation event, and the
    /// clip is not restarted while it plays. Without one, both item kinds are used at once and
    /// _useItem is cleared.
    /// </summary>
    public void UseInventoryItem()
    {
      if (!NpcStatusDataController.CompareToStatus(Npc, NpcStatusDataController.StatusE.CanUseUObject)) { return; }

      if (Npc.GetInventory().AvailableItem(ItemTemplate.ItemTidE.Baton) ||
          Npc.GetInventory().AvailableItem(ItemTemplate.ItemTidE.Sword))
      {
        if (!Npc.GetNpcCompsData().AnimatorComp.IsPlaying(NpcBase.AnimationTypeE.BatonAttack.ToString()))
        {
          Npc.LaunchAnimation(NpcBase.AnimationTypeE.BatonAttack);
          Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = (a, b, c) =>
          {
            Npc.GetInventory().UseWeaponItem();
            Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;
            Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = null;
          };

          Npc.SetHighLight(false);
        }
      }
      else
      {
        Npc.GetInventory().UseWeaponItem();
        Npc.GetInventory().UseUserItem();
        _useItem = false;
      }
    }

    #endregion

    #region Destructor

    /// <summary>
    /// Unregisters exactly the delegates that Init added, before the base teardown runs.
    /// </summary>
    public override void Destruct()
    {
      FrameCreator.RemoveNormal(UpdateControll);
      FrameCreator.RemoveNormal(_touch.TouchUpdate);
      FrameCreator.RemoveNormal(NpcInteractionsUpdate);
      FrameCreator.RemoveNormal(SearchUObjectInRange);
      FrameCreator.RemoveNormal(CharController.UpdateCode);

      base.Destruct();
      _pers = null;
    }

    /// <summary>
    /// Shows a status-bar sign for every inventory item that asks to be shown. SearchUObjectInRange
    /// hides the item signs first on each pass.
    /// </summary>
    private void CheckItems()
    {
      Npc.GetInventory().GetInventoryList().ForEach(e =>
      {
        if (e.ShowInStatusBar())
        {
          GameController.Instance.GetStatusBarConroller().ShowItemSign(e.GetStatusBarText());
        }
      });
    }

    private void KillAll()
    {
    }

    private void PrintAlive()
    {
    }

    #endregion

    /// <summary>
    /// Only a Ninja is affected. NearWall is cleared first, then set again if any collider on layer
    /// mask 3072 lies within 10 units. Standing near a wall also refreshes or adds the Invisible
    /// effect and plays the Special animation.
    /// </summary>
    private void CheckHideNinja()
    {
      if (!Npc.StatusData.PlayerType.Equals(NpcStatusData.PlayerTypeE.Ninja))
      {
        return;
      }

      Npc.StatusData.NearWall = false;
      var targets =
        Physics.OverlapSphere(Npc.GetNpcCompsData().Clip.transform.position, 10,
          3072);
      if (targets.Length > 0)
      {
        Npc.StatusData.NearWall = true;
        Npc.StatusData.Invisible = true;
        StatusEffectData invis = StatusEffectController.GetInList(Npc, StatusEffectData.EffectTidE.Invisible);

        if (invis != null)
        {
          invis.RefreshDuration();
        }
        else
        {
          StatusEffectController.AddUnique(Npc, StatusEffectData.EffectTidE.Invisible);
        }

        Npc.LaunchAnimation(NpcBase.AnimationTypeE.Special);
      }
    }

    /// <summary>
    /// Only a Woodman is affected. Player control is off while the engine-start animation plays, so
    /// UpdateControll returns early. When the clip completes, the massacre and saw effects are
    /// added, the callbacks and smoke are cleared, and control is given back.
    /// </summary>
    public void EnableMassacreMode()
    {
      if (Npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Woodman)
      {
        Debug.Log("EnableMassacreMode");
        GameController.Instance.PlayerCanControll = false;
        Npc.LaunchAnimation(NpcBase.AnimationTypeE.StartEngine);
        Npc.StartSawSmokeEmmiter(true);
        Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = (a, b) =>
        {
          StatusEffectController.AddUnique(Npc, StatusEffectData.EffectTidE.MassacreMode);
          StatusEffectController.AddUnique(Npc, StatusEffectData.EffectTidE.SawTouch);
          Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;
          Npc.StartSawSmokeEmmiter(false);
          Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = null;
          GameController.Instance.PlayerCanControll = true;
        };
      }
    }

    /// <summary>
    /// Finds the tk2dCamera object by name the first time only. After that it centres the camera on
    /// the character, clamped to the bounds; for example, a character at (500,100) puts the camera
    /// at (427,120). The zoom is set to 1.5 and z to -10 on every call.
    /// </summary>
    public void UpdateCameraPosition()
    {
      
      var pos = Npc.GetNpcCompsData().Clip.transform.position;
      if (camera == null)
      {
        camera = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>();
      }

      float posX = pos.x;
      float posY = pos.y;

      if (posX < minCameraPositionX)
      {
        posX = minCameraPositionX;
      }

      if (posX > maxCameraPositionX)
      {
        posX = maxCameraPositionX;
      }

      if (posY < minCameraPositionY)
      {
        posY = minCameraPositionY;
      }

      if (posY > maxCameraPositionY)
      {
        posY = maxCameraPositionY;
      }

      camera.ZoomFactor = 1.5f;
      camera.transform.position = new Vector3(posX, posY, -10); 
    }
  }
}
