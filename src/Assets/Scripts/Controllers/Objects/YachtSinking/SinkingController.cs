/*
 * Drives the sinking of the yacht in two visual stages. Start shows Stage0, hides Stage1 and
 * Stage2, and builds a kill weapon whose kills add trap score. ShowStage runs the first stage, the
 * second, or both. Each stage waits while any vehicle is on the level, then cross-fades the stage
 * objects and wakes and casts out the NPCs in yacht areas. After a delay it adds those areas to
 * listArea, where one repeating timer damages killable NPCs. All delays are TimerCustom timers
 * processed in Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.Controllers.Objects.YachtSinking
{
  /// <summary>
  /// контроллер тонкущей яхты
  /// отлдельный класс т.к. мы изучали возможности fsm и такого плана очень много кода что бы сверастут в один state
  /// </summary>
  public class SinkingController : MonoBehaviour
  {
    /// <summary>
    /// Timer length before damage to a stage's areas begins.
    /// </summary>
    private const int DAMAGE_DELAY = 50;
    /// <summary>
    /// Interval of the repeating damage timer that sweeps listArea.
    /// </summary>
    private const int DAMAGE_REFRESH = 10;
    /// <summary>
    /// Pause between the first and second stage when both are requested.
    /// </summary>
    private const int DELAY_AFTER_STAGE = 1300;
    private const int WEAPON_RADIUS = 10;
    /// <summary>
    /// Set in Awake, which Unity runs before any Start in the loaded scene, so Instance is ready
    /// for other objects' Start methods.
    /// </summary>
    private static SinkingController _instance;
    private bool _completed;
    private GameObject _stage0;
    private GameObject _stage1;
    private GameObject _stage2;

    /// <summary>
    /// Areas currently being damaged. Entries are only added, and the damage timer reads the list
    /// each time it fires.
    /// </summary>
    private List<AreaManager.Areas> listArea = new List<AreaManager.Areas>();
    private bool _firstStageActive;
    private bool _secondStageActive;
    private bool _turnOffLights;
    private Weapon _weapon;
    private List<TimerCustom> _timerList = new List<TimerCustom>();

    public static SinkingController Instance
    {
      get { return _instance; }
    }

    /// <summary>
    /// Авейк, ыбмвщ быть до MainController
    /// </summary>
    private void Awake()
    {
      _instance = this;
    }

    private void Start()
    {
      _stage0 = gameObject.GetChildByName("Stage0");
      _stage0.SetActive(true);

      _stage1 = gameObject.GetChildByName("Stage1");
      _stage1.SetActive(false);

      _stage2 = gameObject.GetChildByName("Stage2");
      _stage2.SetActive(false);

      _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody, Vector2.zero);
      _weapon.Radius = WEAPON_RADIUS;
      
      // Every NPC killed by this weapon adds 23 trap score with the localized "person is sinking"
      // text.
      SetScoreOnKill(23, Lang.Transl("person is sinking"));

      _turnOffLights = false;
    }

    /// <summary>
    /// Вызвать стадии затопления, возможно обе сразу ( если выбрана неверная траектория )
    /// </summary>
    /// <param name="stage"></param>
    public void ShowStage(YachtStage stage)
    {
      switch (stage)
      {
        case YachtStage.First:
          FirstStage();
          break;
        case YachtStage.Second:
          SecondStage();
          break;
        case YachtStage.Both:
          BothStages();
          break;
      }
    }

    /// <summary>
    /// Выключить свет
    /// </summary>
    private void TurnOffLights()
    {
      // The flag makes the light crash happen once per controller.
      if (_turnOffLights)
        return;
      _turnOffLights = true;
      var lights = GameObject.Find("UObjectsContainer/StaticZ/YachtWindowLights");
      if (lights != null)
        lights.GetComponent<UObjYachtWindowsLights>().CrackLigths();
    }

    /// <summary>
    /// Задействовать ловушку с дымом
    /// </summary>
    private void ActivateSmokeTrap()
    {
      var container = GameObject.Find("AssetRoot/Level/UObjectsContainer/StaticZ/");
      var smoke = container.GetChildByName("YachtSmoke");
      var smoke1 = container.GetChildByName("YachtSmokeBig");
      smoke.GetComponent<UObjYachtSmoke>().ActivateTrap();
      smoke1.GetComponent<UObjYachtSmoke>().ActivateTrap();
    }
    
    /// <summary>
    /// Прибавить счет за убийство несчастного корешка
    /// </summary>
    private void SetScoreOnKill(int score, string text = "")
    {
      _weapon.OnKillList.Add(() =>
        Controllers.Game.GameController.Instance.AddScoreTraps(score, text));
    }
    
    private static void FadeIn(GameObject go, GameObject goOff)
    {
      // The object is made fully transparent before activation so it does not appear at full
      // alpha, then fades in over 1. The other object is hidden only when the fade completes. For
      // example, FirstStage fades in Stage1 and hides Stage0 afterwards.
      var alpha = new Alpha(go);
      alpha.SetAlpha(0.0);
      go.SetActive(true);
      alpha.OnFadeIn = () => goOff.SetActive(false);
      alpha.FadeIn(1);
    }

    private static void WakeNpcInArea(params AreaManager.Areas[] area)
    {
      var npcList = AreaManager.GetNpcsInAreas(area);
      npcList.ForEach((npc) => npc.WakeNpc());
    }
    
    private void AddDamageInArea()
    {
      // Unlike the one-shot stage timers, this one is registered with nullAfterComplete set to
      // false. Its callback reads listArea afresh each time, so areas that SecondStage adds later
      // are damaged by this same timer.
      AddTimer(DAMAGE_REFRESH, () =>
                                          {
                                            var list =
                                                AreaManager.GetNpcsInDirectTargetAreas(listArea.ToArray()).Where(
                                                  npc => npc.StatusData.IsKillable).ToList();
                                            list.ForEach((e) =>
                                                         DamageController.AddDamageToNpc(e, _weapon));
                                          },false);
    }

    /// <summary>
    /// Первая стадия затопления
    /// </summary>
    private void FirstStage()
    {
      // While vehicles hold it back, each call schedules its own retry after 60. The first retry
      // that gets through sets the flag, and later retries stop here.
      if (_firstStageActive == true)
        return;
      if (NpcVehicleController.Instance.IsAnyCarOnLevel())
      {
        AddTimer(60, FirstStage);
        return;
      }
      TurnOffLights();
      ActivateSmokeTrap();
      _stage2.SetActive(false);
      FadeIn(_stage1, _stage0);
      WakeNpcInArea(AreaManager.Areas.Yacht_Tailgate);
      AreaManager.AreaAction(AreaManager.AreaActions.CastOutAndMaskedArea, AreaManager.Areas.Yacht_Tailgate);
      // Tailgate is listed now, but the damage timer that reads listArea starts only after
      // DAMAGE_DELAY.
      listArea.Add(AreaManager.Areas.Yacht_Tailgate);
      AddTimer(DAMAGE_DELAY, AddDamageInArea);
      NpcVehicleController.Instance.DestroyUObject(NpcVehicleBaseAi.VehicleAiTypeE.BoatHorizontal);
      SpawnerController.Instance.LaunchCustomSpawner("PoliceBoatHor");
      _firstStageActive = true;
    }

    /// <summary>
    /// вторая стадия затопления
    /// </summary>
    private void SecondStage()
    {
      // Requires the first stage. A call made too early is dropped rather than retried, which is
      // why BothStages goes through SecondStageAfterFirst.
      if (_firstStageActive == false)
        return;
      if (_secondStageActive == true)
        return;
      if (NpcVehicleController.Instance.IsAnyCarOnLevel())
      {
        AddTimer(100, SecondStage);
        return;
      }
      // Hiding Stage0 directly covers the case where the first stage's fade has not yet reached
      // the callback that hides it.
      _stage0.SetActive(false);
      FadeIn(_stage2, _stage1);
      WakeNpcInArea(AreaManager.Areas.Yacht_Stern, AreaManager.Areas.Yacht_RightBort);
      AreaManager.AreaAction(AreaManager.AreaActions.CastOutAndMaskedArea, AreaManager.Areas.Yacht_Stern, AreaManager.Areas.Yacht_RightBort);
      // Stern and right side join listArea after DAMAGE_DELAY, where the damage timer started by
      // the first stage picks them up. No second damage timer is created.
      AddTimer(DAMAGE_DELAY,
                        () =>
                        {
                          listArea.Add(AreaManager.Areas.Yacht_Stern);
                          listArea.Add(AreaManager.Areas.Yacht_RightBort); ;
                        }
                      , true);
      NpcVehicleController.Instance.DestroyUObject(NpcVehicleBaseAi.VehicleAiTypeE.BoatHorizontal);
      _secondStageActive = true;
    }

    /// <summary>
    /// обе стадия ( когда выбрали неверный маршрут )
    /// </summary>
    private void BothStages()
    {
      // If a vehicle delays the first stage, the second is scheduled only once the first is active.
      FirstStage();
      SecondStageAfterFirst();
    }

    /// <summary>
    /// Polls every 60 until the first stage is active, then waits DELAY_AFTER_STAGE. For example,
    /// with no vehicles present the second stage is requested 1300 after the first.
    /// </summary>
    private void SecondStageAfterFirst()
    {
      if (_firstStageActive == false)
      {
        AddTimer(60, SecondStageAfterFirst);
        return;
      }
      AddTimer(DELAY_AFTER_STAGE, SecondStage);
    }

    /// <summary>
    /// Добавить таймер, можно коллбэк при его завершении
    /// </summary>
    /// <param name="cnt"></param>
    /// <param name="onComplete"></param>
    private void AddTimer(int cnt, Action onComplete, bool nullAfterComplete = true)
    {
      var timer = new TimerCustom();
      timer.InitTimer(cnt, () =>
      {
        if (onComplete != null)
          onComplete();
        _completed = true;
      }, nullAfterComplete);
      _timerList.Add(timer);
    }

    /// <summary>
    /// Drops every pending timer, including the repeating damage timer and any stage retries.
    /// </summary>
    public void DeleteTimers()
    {
      _timerList.Clear();
    }

    /// <summary>
    /// Timers are processed once per rendered frame here.
    /// </summary>
    private void Update()
    {
      for (var i = 0; i < _timerList.Count; i++)
        _timerList[i].ProcessTimer();
    }

    public enum YachtStage
    {
      First,
      Second,
      Both
    }
  }
}
