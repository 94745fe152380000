/*
 * Holds the runtime state and behaviour of one character on the map, player or not: its status and
 * parameter data, current weapon, targets, timers and the visual and audio effects attached to its
 * sprite. Init must run first, because it instantiates the prefab, binds the NpcComps component
 * data, registers UpdateClipObject as a fixed-step callback and UpdateFaceAngle as a late-update
 * callback with FrameCreator, and creates the dialog, username, sign and points controllers. Each
 * fixed step advances the timer list, re-sorts Z, flips the sprite, runs status effects and draws
 * signs, while each late update pins the face rotation and animates the vision ray. Kill, StunNpc
 * and WakeNpc rewrite the StatusData flags and chain animations through the animator's
 * AnimationCompleted handler, and the targeting methods feed the AI path script. Destruct
 * unregisters both frame callbacks, destroys child NPCs and objects parented to the face, and then
 * destroys the clip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Controllers.Objects;
using Assets.Scripts.Utilites;
using Assets.Scripts.Weapons;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Workshop;
using Assets.Scripts.Utilites.Debug;
using Assets.Scripts.Utilites.Math;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;
using TriggerController = Assets.Scripts.Controllers.Game.TriggerController;

/// <summary>
/// Базовый класс НПС
/// </summary>
namespace Assets.Scripts.Npc
{
    /// <summary>
    /// Базовый класс Npc, хранит и предоставляю данные обо всем, что присуще НПС
    /// </summary>
    public class NpcBase
    {
        #region variables

        /// <summary>
        /// Статус солдата игрока
        /// </summary>
        public NpcStatusData StatusData = new NpcStatusData();

        /// <summary>
        /// Параметры солдата игрока
        /// </summary>
        public NpcParamsData ParamsData = new NpcParamsData();

        /// <summary>
        /// Текущее оружие
        /// </summary>
        public Weapon             CurrWeapon    = new Weapon(Weapon.WeaponTypeE.Fist, Vector2.zero);

        /// <summary>
        /// Данные по компонентам Npc
        /// </summary>
        private readonly NpcComps _npcCompsData = new NpcComps();

        /// <summary>
        /// Следует ли обновлять информацию о позиции по Z-оси
        /// </summary>
        public bool UpdateZcoords = true;

        /// <summary>
        /// Содержит в себе структуру статус эффектов данного НПЦ
        /// </summary>
        public List<StatusEffectData> StatusEffectsList = new List<StatusEffectData>();

        public int CurrTrack;
        public int CurrNodeInTrack;
        public List<int> TrackIdList = new List<int>();
        public WorkshopEditItemData.OnCompleteTracksE OnCompleteTracks = WorkshopEditItemData.OnCompleteTracksE.Default;

        /// <summary>
        /// Forwards to the Face stored in _npcCompsData. UpdateFaceAngle looks it up again on the
        /// clip's child named "Face" whenever it is null, and Destruct sets it to null.
        /// </summary>
        public tk2dSprite Face
        {
            get { return _npcCompsData.Face; }
            set { _npcCompsData.Face = value; }
        }

        #endregion

        #region init

        /// <summary>
        /// Инициализация "тушки" НПЦ
        /// </summary>
        /// <param name="npcClip">Префаб этого НПЦ</param>
        public void Init(GameObject npcClip)
        {
            // The prefab goes through the game object manager. When it yields null the method
            // returns at once, so _isInit stays false and no frame callbacks or controllers are
            // created for this NPC.
            _npcCompsData.Clip = GameObjectManager.GOManager.Instantiate(npcClip);
            if (_npcCompsData.Clip == null)
            {
                Debug.Log("Npc clip is null");
                return;
            }
            // Cached so GetinstId can still return the id after the clip is gone.
            _instId = _npcCompsData.Clip.GetInstanceID();

            // Component binding runs before anything else, because the lines below read Face,
            // SignAncor and AiPathScript through _npcCompsData.
            _npcCompsData.Init(this);
            // The face's starting rotation. UpdateFaceAngle reapplies it on every late update
            // while _isFixedAngle is true, so the sprite keeps this orientation however the body
            // turns.
            _rotation = Face.transform.rotation;
            // The two per-frame callbacks are removed only in Destruct. Until then they keep
            // running, and they log a message and return on every frame once the clip is missing.
            FrameCreator.AddFixed(UpdateClipObject);
            FrameCreator.AddLateUpdate(UpdateFaceAngle);
            AddLog("Inited");
            // Snapshot of the sign anchor's local position. ResetSignPosition restores it after
            // ShiftSignPosition has moved the anchor.
            _defaultSignPos = _npcCompsData.SignAncor.transform.localPosition;
            SetName(_npcCompsData.Clip.name);

            // The dialog and username controllers created below are parented to Face, so Face must
            // already be bound at this point.
            _npcInventory = new NpcInventory(this);
            _signController.Init(this);
            InitDialogController();
            InitTwitchUsernameNpcController();
            playerPointsController.Init(Face.gameObject);
            // The name is kept separately so the log messages in UpdateFaceAngle and
            // UpdateClipObject can still name the NPC when the clip reference is null.
            NameCache = _npcCompsData.Clip.name;
            _npcCompsData.AiPathScript.Init(this);
            // SetPostion and SetName check this flag and do nothing until it is set.
            _isInit = true;
            // A prefab that carries an AlternativeAnimation keeps it. Otherwise one is added and
            // also given InitDefaultAnimation, so after Init the component is never null. Kill
            // depends on that when it reads ActiveAlternativeAnimation.
            npcBaseAlternativeAnimation = _npcCompsData.Clip.GetComponent<AlternativeAnimation>();
            if (npcBaseAlternativeAnimation != null)
            {
                npcBaseAlternativeAnimation.Init(this);
            }
            else
            {
                npcBaseAlternativeAnimation = _npcCompsData.Clip.AddComponent<AlternativeAnimation>();
                npcBaseAlternativeAnimation.Init(this);
                npcBaseAlternativeAnimation.InitDefaultAnimation();
            }
            // Runs last, on the final clip name, because gender is chosen by matching prefixes of
            // that name.
            DefineGender();
        }

        /// <summary>
        /// ID инстанса игрового объекта этого НПЦ
        /// </summary>
        public int GetinstId()
        {
            return _instId;
        }

        /// <summary>
        /// Инициализирован ли этот НПС
        /// </summary>
        public bool IsInit()
        {
            return _isInit;
        }

        /// <summary>
        /// Данные по компонентам Npc
        /// </summary>
        public NpcComps GetNpcCompsData()
        {
            return _npcCompsData;
        }

        #endregion

        #region displaying
        /// <summary>
        /// Обновление информации об угле поворота текстуры НПЦ
        /// </summary>
        public void UpdateFaceAngle()
        {
            // Runs on every late update. A missing clip only logs a message and returns, so no
            // face, AI or ray work happens for that frame.
            if (_npcCompsData.Clip == null)
            {
                Debug.Log("Npc crashes: " + NameCache);
                return;
            }
            if (Face == null)
            {
                // The second null check below covers a "Face" child without a tk2dSprite on it.
                Face = GameObjectManager.GOManager.GetChildByName(_npcCompsData.Clip, "Face").GetComponent<tk2dSprite>();
            }
            if (Face == null)
            {
                Debug.Log("Npc crashes: " + NameCache);
                return;
            }
            // This check runs on every late update, so an NPC left without a behaviour tree, or
            // without an external behaviour on it, is given its default behaviour again on the
            // next frame.
            if (BaseAiComp.BehaviourTree == null ||  BaseAiComp.BehaviourTree.ExternalBehavior == null)
            {
                // NPC не имеет активного поведения и стоит в кадре колом, либо забыл что делать. Дадим ему задание
                BaseAiComp.LaunchDefaultBeh();
            }
            // For an NPC that nobody carries, the face is reset to the rotation captured in Init
            // only while _isFixedAngle is set. The vision ray is advanced in the same branch, so
            // the ray counter moves only while the angle is fixed.
            if (StatusData.CarryingNpc == null)
            {
                // иначе - угол головы не фиксирован, все правильно. Ставим вид почти как по болванкам -
                // можно иногда видеть что происходит за спиной ;)
                if (_isFixedAngle && Face != null)
                {
                    Face.transform.rotation = _rotation;
                    UpdateRayVisionTarget();
                }
            }
            else
            {
                    // For a carried NPC, the body's Euler angles are zeroed and the face copies
                    // the carrier's face rotation, so the carried sprite turns with the carrier.
                    _npcCompsData.Clip.transform.eulerAngles = new Vector3(0, 0, 0);
                    Face.transform.rotation = StatusData.CarryingNpc.Face.transform.rotation;
            }
        }

        /// <summary>
        /// Initiates body search for this NPC
        /// </summary>
        public void ActivateBodySearch()
        {
            // The callback is removed before it is added, so a second call restarts the search
            // instead of adding a second registration alongside the first.
            StopBodySearch();
            FrameCreator.AddFixed(SearchBodyIterated);
        }

        public void StopBodySearch()
        {
            FrameCreator.RemoveFixed(SearchBodyIterated);
        }

        private void SearchBodyIterated()
        {
            // This is a throttle. The counter rises once per fixed step, and SearchBody runs when
            // it exceeds 45, on the 46th call, before the counter resets to 0. That gives one
            // search every 46 steps. At the 250 steps per second stated for AddTimer, that is
            // about 5.4 searches a second.
            _bodySearchFilter++;
            if (_bodySearchFilter > 45)
            {
                _bodySearchFilter = 0;
                if (BaseAiComp != null)
                {
                    BaseAiComp.SearchBody();
                }
            }
        }

        /// <summary>
        /// Обновление НПЦ
        /// </summary>
        private void UpdateClipObject()
        {
            // Timers tick before the clip null check, so delayed actions such as the death message
            // still fire after the clip is gone. Count is read again on every pass, so a timer
            // added by an action during this loop is processed in the same step.
            for (int i = 0; i < _timerList.Count; i++)
            {
                _timerList[i].ProcessTimer();
            }

            if (_npcCompsData.Clip == null)
            {
                Debug.Log("Somehthing wrong with this guy: " + NameCache);
                return;
            }
            // Обновляем значение по оси Z, для того, что бы перекрытия спрайтов работали корректно
            if (UpdateZcoords && !BaseAiComp.Npc.StatusData.IsStatic)
            {
                var zCoordinate = GameObjectManager.GOManager.FixZIndex(_npcCompsData.Clip.transform);
                GameObjectManager.GOManager.SetZ(_npcCompsData.Clip, zCoordinate, false);
            }


            // Automatic flipping applies to every non-player NPC, and to the player only while
            // player control is off. The bounds are exclusive. For example, a body angle of 180
            // flips the sprite, while 90 or 270 leaves it unflipped.
            if (!StatusData.IsPlayer || !GameController.Instance.PlayerCanControll)
            {
                if (_npcCompsData.Clip.transform.eulerAngles.z > 90 && _npcCompsData.Clip.transform.eulerAngles.z < 270)
                {
                    Flipped(true);
                }
                else
                {
                    Flipped(false);
                }
            }
            // Effects and signs run after the flip, so signs are drawn with this step's facing.
            StatusEffectController.ProcessNpcEffect(this);

            _signController.DrawSigns();
        }

        public void AddLog(string log)
        {
            // Entries are written only while the global LogNpc switch is on and a logger is
            // attached. When the count exceeds 100, the log is cleared and a marker is written
            // before the new entry. For example, at 101 entries the log drops to 2: the marker
            // plus the new entry.
            if (EnterPointMainMenu.LogNpc && NpcLogger != null)
            {
                if (NpcLogger.GetLogCount() > 100)
                {
                    NpcLogger.ClearLog();
                    NpcLogger.AddLog("Cleared Log");
                }
                NpcLogger.AddLog(log);
            }
        }

        /// <summary>
        /// Добавляет таймер, самоудаляющийся после завершения. По окончанию таймера исполняет её действие
        /// </summary>
        /// <param name="cnt">через какое кол-во итераций (250 в секунду) выполнить её действие</param>
        /// <param name="onComplete">действие</param>
        /// <param name="nullAfterComplete">обнулить таймер или нет по завершению действия</param>
        public void AddTimer(int cnt, Action onComplete, bool nullAfterComplete = true)
        {
            // Each call appends a new timer and does not replace an earlier one. cnt counts fixed
            // steps, because timers advance only in UpdateClipObject.
            var timer = new TimerCustom();
            timer.InitTimer(cnt, onComplete, nullAfterComplete);
            _timerList.Add(timer);
        }

        /// <summary>
        /// Удаляет указанное действие из всех таймеров
        /// </summary>
        /// <param name="onComplete">действие, которое необходимо удалить</param>
        public void RemoveTimerAction(Action onComplete)
        {
            // The timers stay in the list. Only the given action is detached from each of them
            // through RemoveCustomAction.
            foreach (var timerCustom in _timerList)
            {
                timerCustom.RemoveCustomAction(onComplete);
            }
        }

        /// <summary>
        /// Drops every pending timer, including ones set by Kill for the death message or for
        /// Disintegrate.
        /// </summary>
        public void DeleteTimers()
        {
            _timerList.Clear();
        }

        /// <summary>
        /// Ставит угол, куда "уставит" свою голову НПЦ, даже если он будет поворачиваться своим телом
        /// </summary>
        /// <param name="angle"></param>
        /// <param name="fixangle"></param>
        public void SetFixedAngle(int angle, bool fixangle)
        {
            _isFixedAngle = fixangle;
        }

        /// <summary>
        /// Флипает НПЦ для того, что бы выглядеть правдоподобно
        /// </summary>
        public void Flipped(bool isFlipped)
        {
            // Mirrors the sprite through Face.scale on x and records the result in IsFlipped.
            // StartSawFlaresEmmiter reads IsFlipped to mirror the saw emitters.
            if (Face == null)
            {
                return;
            }
            if (isFlipped)
            {
                Face.scale = new Vector3(-1, 1, 1);
                StatusData.IsFlipped = true;
            }
            else
            {
                Face.scale = new Vector3(1, 1, 1);
                StatusData.IsFlipped = false;
            }
        }

        public void ShiftSignPosition(Vector3 shift)
        {
            // Shifts add up from call to call. Only ResetSignPosition returns the anchor to the
            // position saved in Init.
            _npcCompsData.SignAncor.transform.localPosition += shift;
        }

        public void ResetSignPosition()
        {
            _npcCompsData.SignAncor.transform.localPosition = _defaultSignPos;
        }

        public void ShiftRayCastCenter(Vector3 shift)
        {
            // The shift replaces the previous one rather than adding to it. GetReyCastPosition
            // adds it in every branch, including the fallback.
            _rayCastPosShift = shift;
        }

        public bool ResetControllerToZeroPos()
        {
            if (_npcCompsData.CharController != null)
            {
                // The current center is saved on every call, so each call should be paired with
                // ResetControllerToDefaultPos: a second call made first saves the already-zeroed
                // center. The method returns true in every case.
                _defaultCharControllPos = _npcCompsData.CharController.center;
                _npcCompsData.CharController.center = Vector3.zero;
                _rayCastPosShift = Vector3.zero;
            }
            return true;
        }

        /// <summary>
        /// Вернет позицию из-под контроллера. Т.к. позиции - чего-то он не хочет нормально возвращать
        /// </summary>
        /// <returns></returns>
        public Vector3 GetReyCastPosition()
        {
            // Если есть контроллер - значит болванка
            if (_npcCompsData.CharController != null)
            {
                // контроллер так же и клипа тоже
                if (_npcCompsData.Clip != null)
                {
                    // For a character with a controller, the controller's center is added. For
                    // example, a clip at (100, 50, 0) with center (0, 10, 0) and no shift gives
                    // (100, 60, 0).
                    return _npcCompsData.Clip.transform.position + _npcCompsData.CharController.center + _rayCastPosShift;
                }
            }
            // самострелы
            else
            {
                if (_npcCompsData.Clip != null)
                {
                    return _npcCompsData.Clip.transform.position + _rayCastPosShift;
                }
            }
            // Reached only when the clip is null. The result is then Vector3.one plus the current
            // shift, not a world position.
            return Vector3.one + _rayCastPosShift;
        }

        public void ActivateWinStar(bool state)
        {
            if (_npcCompsData.WinStar != null)
            {
                _npcCompsData.WinStar.SetActive(state);
            }
        }

        public void SetHighLight(bool state)
        {
            if (_npcCompsData.Highlight != null)
            {
                _npcCompsData.Highlight.SetActive(state);
            }
        }

        public bool ResetControllerToDefaultPos()
        {
            if (_npcCompsData.CharController != null)
            {
                // Restores the center saved by ResetControllerToZeroPos, or Vector3.zero if that
                // was never called.
                _npcCompsData.CharController.center = _defaultCharControllPos;
                // Rotation is rebuilt with the z angle set to zero, keeping only the x and y angles
                // of the current rotation.
                _npcCompsData.Clip.transform.rotation = Quaternion.Euler(_npcCompsData.Clip.transform.eulerAngles.x, _npcCompsData.Clip.transform.eulerAngles.y, 0);
            }
            return true;
        }
        /// <summary>
        /// Запускает определённую анимацию НПЦ
        /// </summary>
        /// <param name="animation">AnimationType анимация, которую необходимо проиграть</param>
        public void LaunchAnimation(AnimationTypeE animation)
        {
            // When the alternative set is active and the requested clip is missing from the
            // current library, the animator switches back to the default set first. The clip
            // lookup below then runs against that library.
            if ((GetNpcBaseAlternativeAnimation() != null) && ((GetNpcBaseAlternativeAnimation().ActiveAlternativeAnimation) && (_npcCompsData.AnimatorComp.GetClipByName(animation.ToString()) == null)))
            {
                AddLog("GetNpcBaseAlternativeAnimation(): " + GetNpcBaseAlternativeAnimation());
                GetNpcBaseAlternativeAnimation().SwitchAnimationToType(AlternativeAnimation.AnimationTypeE.Default);
            }
            // A clip name that does not exist is skipped silently. Names come from
            // AnimationTypeE.ToString, so enum member names must match clip names.
            if ((_npcCompsData.AnimatorComp != null) && (_npcCompsData.AnimatorComp.GetClipByName(animation.ToString()) != null))
            {
                _npcCompsData.AnimatorComp.Play(animation.ToString());
                AddLog(@"Play: " + animation);
                if (_npcCompsData.AnimatorComp.IsPlaying("Walk"))
                {
                    // Walk playback speed is tied to path speed. For example, a speed of 2 plays
                    // the walk at 22 fps.
                    _npcCompsData.AnimatorComp.ClipFps = _npcCompsData.AiPathScript.Speed * 11;
                }
            }
        }

        /// <summary>
        /// Sets and saves current speed type. 
        /// </summary>
        /// <param name="speedType"></param>
        public void SetCurrSpeed(NpcParamsData.SpeedE speedType)
        {
            // The base speed comes from the params table. Walk and Run get a jitter of 0.05 times
            // a value from -3 to 3, weighted toward 0 (weights 20 to 50 to 20), so within ±0.15.
            // For example, base 1.0 with a draw of -2 gives 0.9. SuperFastRun always becomes 3.5,
            // whatever the table says, and every other type keeps its table value.
            float speed = ParamsData.GetSpeedByTid(speedType);
            if (speedType == NpcParamsData.SpeedE.Run ||
                speedType == NpcParamsData.SpeedE.Walk)
            {
                var biased = MathHelper.BiasedRandom(new[] { -3, -2, -1, 0, 1, 2, 3 }, new[] { 20, 30, 45, 50, 45, 30, 20 });
                speed += 0.05f * biased;
            }
            else if (speedType == NpcParamsData.SpeedE.SuperFastRun)
            {
                speed = 3.5f;
            }
            _npcCompsData.AiPathScript.Speed        = speed;
            _npcCompsData.AiPathScript.CurrSpeedType = speedType;
        }

        public void UpdateSpecEffect()
        {
            // The area is taken at the ray-cast position. Water shows the pool-water sprite and,
            // for the player only, loops the water-walk sound placed at the clip. Leaving water
            // stops that sound.
            var area = AreaManager.GetObjectArea(GetReyCastPosition());
            AddLog("UpdateSpecEffect");
            var isWater = AreaManager.IsWater(area);
            if (isWater)
            {
                _npcCompsData.SwimmingPoolWater.gameObject.SetActive(true);
                if (StatusData.IsPlayer)
                {
                    AudioController.Instance.PlayAudio(AudioController.Instance.S_WALK_WATER, AudioController.ChannelTypeE.Effects, true);
                    AudioController.Instance.SetSoundProps(AudioController.Instance.S_WALK_WATER, _npcCompsData.Clip.transform.position, 100, 50, _npcCompsData.Clip);
                }
            }
            else
            {
                if (StatusData.IsPlayer)
                {
                    AudioController.Instance.StopAudio(AudioController.Instance.S_WALK_WATER);
                }
                _npcCompsData.SwimmingPoolWater.gameObject.SetActive(false);
            }
            // A lying NPC that nobody carries (drunk asleep, stunned or dead) has its water sprite
            // hidden and a Drown effect added through AddUnique whether or not it is in water.
            // IsDrowing records whether the area is water.
            if (StatusData.CarryingNpc == null)
            {
                if ((StatusData.IsDrunkSleep || StatusData.IsStuned || StatusData.IsDead))
                {
                    _npcCompsData.SwimmingPoolWater.gameObject.SetActive(false);
                    var effect = new StatusEffectData(this, StatusEffectData.EffectTidE.Drown);
                    StatusEffectController.AddUnique(this, effect);
                    if (isWater)
                    {
                        StatusData.IsDrowing = true;
                    }
                    else
                    {
                        StatusData.IsDrowing = false;
                    }
                }
            }
            // The carried body runs the same check on its own ray-cast position in the same call.
            if (StatusData.CarriedBody != null)
            {
                StatusData.CarriedBody.UpdateSpecEffect();
            }
        }
        #endregion

        #region sfx
        public AlternativeAnimation GetNpcBaseAlternativeAnimation()
        {
            return npcBaseAlternativeAnimation;
        }

        /// <summary>
        /// A null or empty prefix matches every clip name.
        /// </summary>
        public bool ClipNameStartsWith(string namePart)
        {
            if ((namePart == null) ||
                (namePart.Length == 0))
            {
                return true;
            }
            return _npcCompsData.Clip.name.StartsWith(namePart);
        }

        /// <summary>
        /// Female prefixes are tested first, then Creature prefixes. The first match wins, and Male
        /// is the result when nothing matches.
        /// </summary>
        private void DefineGender()
        {
            foreach (var npcFemale in StatusData.FemaleList)
            {
                if (ClipNameStartsWith(npcFemale))
                {
                    StatusData.Gender = NpcStatusData.GenderE.Female;
                    AddLog(StatusData.Gender.ToString());
                    return;
                }
            }
            foreach (var npcCreature in StatusData.Creature)
            {
                if (ClipNameStartsWith(npcCreature))
                {
                    StatusData.Gender = NpcStatusData.GenderE.Creature;
                    AddLog(StatusData.Gender.ToString());
                    return;
                }
            }
            StatusData.Gender = NpcStatusData.GenderE.Male;
            AddLog(StatusData.Gender.ToString());
        }

        public string[] GetWitnessScream()
        {
            // The default is a one-element array, kept for draws under 0.2 and for any gender
            // other than Male or Female. Draws from 0.2 to 0.6 pick the second sound and draws
            // above 0.6 pick the first. For example, 0.45 for a male gives S_MAN_SCREAM_15.
            var sound = new string[] { string.Empty };
            var rnd = UnityEngine.Random.Range(0f, 1f);
            if (rnd < 0.2)
            {
                return sound;
            }
            switch (StatusData.Gender)
            {
                case NpcStatusData.GenderE.Male:
                    sound = rnd > 0.6 ? AudioController.Instance.S_MAN_SCREAM_11 : AudioController.Instance.S_MAN_SCREAM_15;
                    break;
                case NpcStatusData.GenderE.Female:
                    sound = rnd > 0.6 ? AudioController.Instance.S_WOMAN_SCREAM_1 : AudioController.Instance.S_WOMAN_SCREAM_3;
                    break;
            }
            return sound;
        }

        public string[] GetVictimScream()
        {
            var sound = new string[] { string.Empty };
            // Unlike witness screams there is no random chance here, and genders other than Male
            // and Female get the default array.
            switch (StatusData.Gender)
            {
                case NpcStatusData.GenderE.Male:
                    sound = AudioController.Instance.S_MAN_SCREAM_2;
                    break;
                case NpcStatusData.GenderE.Female:
                    sound = AudioController.Instance.S_WOMAN_SCREAM_5;
                    break;
            }
            return sound;
        }

        public string[] GetBurningVictimScream()
        {
            var sound = new string[] { string.Empty };
            switch (StatusData.Gender)
            {
                case NpcStatusData.GenderE.Male:
                    sound = AudioController.Instance.S_BURNING_MAN;
                    break;
                case NpcStatusData.GenderE.Female:
                    sound = AudioController.Instance.S_BURNING_WOMAN;
                    break;
            }
            return sound;
        }

        public string[] GetFallingVictimScream()
        {
            var sound = new string[] { string.Empty };
            switch (StatusData.Gender)
            {
                case NpcStatusData.GenderE.Male:
                    sound = AudioController.Instance.S_MAN_FALL;
                    break;
                case NpcStatusData.GenderE.Female:
                    sound = AudioController.Instance.S_WOMAN_FALL;
                    break;
            }
            return sound;
        }

        /// <summary>
        /// Показывает ник над головой НПЦ
        /// </summary>
        public void EnableTwitchUserName(string text)
        {
            _twitchUsernameNpcController.SetName(text);
        }

        /// <summary>
        /// Убирает ник над головой НПЦ
        /// </summary>
        public void DisableTwitchUserName()
        {
            _twitchUsernameNpcController.DisableName();
        }

        /// <summary>
        /// The four username members forward to the controller created in
        /// InitTwitchUsernameNpcController and need Init to have run.
        /// </summary>
        public bool HasTwitchUserName()
        {
            return _twitchUsernameNpcController.HasName();
        }

        public string GetTwitchUserName()
        {
            return _twitchUsernameNpcController.GetTwitchUserName();
        }

        #endregion

        #region effects
        /// <summary>
        /// Убивает НПЦ
        /// </summary>
        public void Kill()
        {
            // Nothing happens unless the status controller reports CanBeKilled.
            if (NpcStatusDataController.CompareToStatus(this, NpcStatusDataController.StatusE.CanBeKilled))
            {
                if (HasTwitchUserName())
                {
                    // A named character is reported to the server as removed, and its username
                    // controller is destroyed before any death state is applied.
                    App.Server.ServerRequest.DecreaseNamedCharacterCount(_twitchUsernameNpcController.GetTwitchUserName());
                    _twitchUsernameNpcController.Destruct();
                }
                AddLog("NpcBase::Kill");
                
                // пусть забудет что делал
                BaseAiComp.StopAllChains();
                // AI chains and the behaviour tree stop before the status flags change.
                BehaviourController.StopBehavior(BaseAiComp.BehaviourTree);
                AudioController.Instance.PlayAudio(AudioController.Instance.S_NPCHIT, AudioController.ChannelTypeE.Effects);
                AchievementController.Instance.ProcessAchievement(SteamStatsAndAchievements.EClientGameState.KillWithoutAlarm);
                // The target is released only when the NPC is not drunk asleep.
                if (!StatusData.IsDrunkSleep)
                {
                    TargetController.ReleaseTarget(this, GetCurrentTarget());
                }
                NpcController.RemoveFromSpecList(this);
                if (StatusData.IsStuned)
                {
                    AchievementController.Instance.ProcessAchievement(SteamStatsAndAchievements.EClientGameState.KillStuned);
                }
                if (StatusData.IsCallingCops)
                {
                    AchievementController.Instance.ProcessAchievement(SteamStatsAndAchievements.EClientGameState.KillCallingCop);
                }
                // This achievement is keyed on the clip name containing "Thief".
                if (_npcCompsData.Clip.name.Contains("Thief"))
                {
                    AchievementController.Instance.ProcessAchievement(SteamStatsAndAchievements.EClientGameState.KillVegasThieves);
                }
                // Если он был торговцем - убрать выпадающие предметы
                if (BaseAiComp.IsMerchant())
                {
                    BaseAiComp.RemoveInvisibleItemSpawner();
                }

                // An NPC that was calling the cops clears IsReportedToCops on every body in its
                // SpotedBodyList. This must come before IsCallingCops is cleared further down,
                // because that flag gates this step.
                if (StatusData.IsCallingCops)
                {
                    // снимем объявление от имени этого полицая
                    StatusData.SpotedBodyList.ForEach(e =>
                        e.StatusData.IsReportedToCops = false);
                }
                // There are three death paths. A stunned or drunk NPC switches straight to Dead
                // and gets its blood spot now. An NPC with a Dying clip plays it and then Dead.
                // Otherwise Dead plays without a blood spot. Each path leaves AnimationCompleted
                // cleared, so a pending handler such as the GetUp chain from WakeNpc cannot fire
                // later.
                if (StatusData.IsStuned || StatusData.IsDrunkSleep)
                {
                    // если стан нужно добавить кровь под трупом сразу, так как анимацию не проигрываем
                    LaunchAnimation(AnimationTypeE.Dead);
                    if (!StatusData.IsStatic && !GetNpcBaseAlternativeAnimation().ActiveAlternativeAnimation)
                    {
                        CreateBloodTrace();
                    }
                    _npcCompsData.AnimatorComp.AnimationCompleted = null;
                }
                else if (_npcCompsData.AnimatorComp.GetClipByName(AnimationTypeE.Dying.ToString()) != null)
                {
                    // если смерть то сначала умираем, а потом лежим
                    LaunchAnimation(AnimationTypeE.Dying);
                    // The handler clears itself after switching to Dead, so it runs once. Blood is
                    // skipped for static NPCs and while alternative animation is active.
                    _npcCompsData.AnimatorComp.AnimationCompleted = (a, b) =>
                    {
                        LaunchAnimation(AnimationTypeE.Dead);
                        if (!StatusData.IsStatic && !GetNpcBaseAlternativeAnimation().ActiveAlternativeAnimation)
                        {
                            CreateBloodTrace();
                        }
                        _npcCompsData.AnimatorComp.AnimationCompleted = null;
                    };
                }
                else
                {
                    LaunchAnimation(AnimationTypeE.Dead);
                    _npcCompsData.AnimatorComp.AnimationCompleted = null;
                }

                // Вычтем из счётчика Npc его, если он там был
                if (ParamsData.GetAffectedOnCounter())
                {
                    NpcController.ChangeNpcCounter(-1);
                    ParamsData.SetAffectedOnCounter(false);
                }

                // Если игрок - кровь из носа и GAME OVER
                if (StatusData.IsPlayer)
                {
                    // The dead message waits 60 fixed steps on this NPC's timer list, while
                    // control is removed at once.
                    AddTimer(60, () => GameController.Instance.ShowMessage(GameController.ShowMessageE.Dead), true);
                    GameController.Instance.PlayerCanControll = false;
                    GameController.Instance.ActivateRedFlash();
                    AchievementController.Instance.ProcessAchievement(SteamStatsAndAchievements.EClientGameState.Die);
                    AlienFXLightsController.Instance.PlayWinLight();
                }
                // Effects are dropped so StatusEffectController has nothing left to process for
                // the corpse.
                StatusEffectsList.Clear();
                // сбросим смещение, если Rarely вдруг стал на человека
                ShiftRayCastCenter(Vector3.zero);
                // не ищет больше тела
                StatusData.CanSearchBodies = false;
                // меняем статус на мертвый
                StatusData.IsDead = true;
                // по возможности замораживаем Аи
                _npcCompsData.AiPathScript.enabled = false;
                // Path following and seeking are disabled. The frame callbacks stay registered
                // until Destruct.
                _npcCompsData.SeekerScript.enabled = false;

                // статусы, несочетающиеся с состоянием смерти
                StatusData.IsStunable = false;
                // These flags are cleared only after every earlier check that reads them, such as
                // IsStuned and IsCallingCops, has run.
                StatusData.IsStuned = false;
                StatusData.IsCallingCops = false;
                StatusData.IsHandcuffs = false;
                StatusData.IsAlerted = false;
                StatusData.IsMassacreMode = false;
                StatusData.AgressiveVampire = false;
                StatusData.IsExhausted = false;
                // если полицай - делаем кое какие доп. телодвижения
                if (StatusData.IsCop)
                {
                    // Killing a cop adds 200 escape points labelled with the localized "Escape"
                    // text and fires the "kill_cop" trigger.
                    GameController.Instance.AddScoreEscape(200, _escapeString);
                    TriggerController.TriggerController.Instance.ProcessTriggerListener("kill_cop");
                    AchievementController.Instance.ProcessAchievement(SteamStatsAndAchievements.EClientGameState.EscapeFromCop);

                    // A cop carrying a body drops it. If that body is the player, the dead message
                    // is shown.
                    if (StatusData.CarriedBody != null)
                    {
                        if (StatusData.CarriedBody.StatusData.IsPlayer)
                        {
                            GameController.Instance.ShowMessage(GameController.ShowMessageE.Dead);
                        }
                        BaseAiComp.DropCarriedBody();
                    }

                    // этот полицай задерживал игрока, и жив ли ещё кто-то, кто задерживал игрока?
                    if ((GameController.Instance.PoliceArrestNpc != null) &&
                        (!NpcController.IsSomeoneCallingCops() && (NpcController.GetSpecList(NpcAiController.NpcAiTypeE.Cop).Count <= 0)))
                    {
                        // делаем его свободным
                        GameController.Instance.PoliceArrestNpc.StatusData.IsHandcuffs = false;
                        // This cop was already taken out of the special lists above, so the cop
                        // count excludes it. The arrested NPC is freed only when no one is calling
                        // cops and no cop remains.
                        GameController.Instance.PoliceArrestNpc = null;
                    }

                    //если у игрока отдельный статус только для ареста игрока полицаем и он жив то вернем управелние 
                    if (!NpcController.GetPlayer().StatusData.IsDead && !NpcController.GetPlayer().StatusData.IsStuned && !GameController.Instance.PlayerCanControll)
                    {
                        // A living, unstunned player whose control was off gets it back.
                        GameController.Instance.PlayerCanControll = true;
                    }
                }
                FrameCreator.RemoveFixed(SearchBodyIterated);
                StopBodySearch();

                // погружаемся в липовый огонь вече-я-на...
                if (StatusData.IsDisintigratable)
                {
                    // Range with int bounds excludes the upper bound, so disintegration starts 200
                    // to 349 fixed steps after death.
                    AddTimer(UnityEngine.Random.Range(200, 350), Disintegrate);
                }

                // устраняем люку
                if (_npcCompsData.RayToDeadBody != null)
                {
                    // The ray to a spotted body is hidden together with the highlight and the pool
                    // water.
                    _npcCompsData.RayToDeadBody.gameObject.SetActive(false);
                }
                // и hightlight
                SetHighLight(false);
                // если в бассейне, выводим на патологоанатомическое исследование
                _npcCompsData.SwimmingPoolWater.gameObject.SetActive(false);

                // диалоги деактивируем
                _dialogController.Destruct();
                _twitchUsernameNpcController.Destruct();
                // ... это всё.
            }
        }

        /// <summary>
        /// Исчезает со сцены, пока не превращается в лужу кровищи, и не расходится её барахтаясь в ней? 
        /// </summary>
        private void Disintegrate()
        {
            // Without a blood smash emitter the NPC is destructed immediately.
            if (_npcCompsData.BloodSmashEmmiter == null)
            {
                NpcController.DestructNpc(this);
                return;
            }

            // Otherwise the emitter plays lowered to y -30. The face renderer is hidden when the
            // emitter stops, and the NPC is destructed once its particles are cleared.
            _npcCompsData.BloodSmashEmmiter.PlayEmitter();
            GameObjectManager.GOManager.SetY(_npcCompsData.BloodSmashEmmiter.gameObject, -30);
            _npcCompsData.BloodSmashEmmiter.OnClearParticlesAction = () =>
                NpcController.DestructNpc(this);
            _npcCompsData.BloodSmashEmmiter.OnStopAction = () =>
                Face.GetComponent<Renderer>().enabled = false;
        }

        public void ShowDogFlare()
        {
            // The flare is placed at y -20 relative to the NPC.
            _npcCompsData.DogFlare.PlayEmitter();
            GameObjectManager.GOManager.SetY(_npcCompsData.DogFlare.gameObject, -20);
        }

        /// <summary>
        /// Включает пульс крови из лужи? (столкнувшись с чем-да такого они пульсировали)
        /// </summary>
        public void StartBloodSpillCounter()
        {
            _npcCompsData.BloodSpillEmmiter.PlayEmitter();
        }

        /// <summary>
        /// добавляет эмиттеры каше-ровищи под труп 
        /// </summary>
        public void StartBloodSmashEmmiter()
        {
            if (_npcCompsData.BloodSmashEmmiter != null)
            {
                _npcCompsData.BloodSmashEmmiter.PlayEmitter();
            }
        }

        /// <summary>
        /// Запускаем Дымок при пилении бензопилой
        /// </summary>
        public void StartSawSmokeEmmiter(bool state)
        {
            if (_npcCompsData.SawSmokeEmmiter == null)
            {
                return;
            }
            if (state)
            {
                _npcCompsData.SawSmokeEmmiter.PlayEmitter();
            }
            else
            {
                _npcCompsData.SawSmokeEmmiter.StopEmitter();
            }
        }
        /// <summary>
        /// Запускаем искры при пилении бензопилой
        /// </summary>
        public void StartSawFlaresEmmiter(bool state)
        {
            if (_npcCompsData.SawFlaresEmmiter == null)
            {
                return;
            }
            // подчинить отображение искр положению Npc
            FlipChainSawEmmiters(StatusData.IsFlipped);
            // The emitters are mirrored to the current facing before starting or stopping, so
            // sparks appear on the side the sprite faces.
            if (state)
            {
                _npcCompsData.SawFlaresEmmiter.PlayEmitter();
            }
            else
            {
                _npcCompsData.SawFlaresEmmiter.StopEmitter();
            }
        }

        private void FlipChainSawEmmiters(bool flipped)
        {
            _npcCompsData.SawFlaresEmmiter.FlipParams(flipped);
            _npcCompsData.SawSmokeEmmiter.FlipParams(flipped);
            if (flipped)
            {
                // The flares emitter sits 20 units to the right when flipped and 20 to the left
                // otherwise.
                GameObjectManager.GOManager.SetX(_npcCompsData.SawFlaresEmmiter.gameObject, 20);
            }
            else
            {
                GameObjectManager.GOManager.SetX(_npcCompsData.SawFlaresEmmiter.gameObject, -20);
            }
        }

        private void SpillBloodCheck()
        {
        }

        /// <summary>
        /// Выключает пульс крови из лужи? 
        /// </summary>
        public void StopBloodSpillCounter()
        {
            // Stops the spill emitter and detaches SpillBloodCheck from all timers.
            _npcCompsData.BloodSpillEmmiter.StopEmitter();
            RemoveTimerAction(SpillBloodCheck);
        }

        /// <summary>
        /// добавляет пятно кровищи под труп
        /// </summary>
        public void CreateBloodTrace()
        {
            if (_npcCompsData.BloodSpotEmmiter != null)
            {
                // Only local x is recomputed: the clip's right.x times a random value from -10 to
                // -15. When right.x is 1, the spot lands 10 to 15 units behind the body, and a
                // reversed right axis mirrors it. Local y and z are kept.
                _npcCompsData.BloodSpotEmmiter.transform.localPosition = new Vector3(_npcCompsData.Clip.transform.right.x * UnityEngine.Random.Range(-10f, -15f), _npcCompsData.BloodSpotEmmiter.transform.localPosition.y, _npcCompsData.BloodSpotEmmiter.transform.localPosition.z);
                _npcCompsData.BloodSpotEmmiter.PlayEmitter();
            }
        }

        /// <summary>
        /// ставит фиксированный угол головы персонажу
        /// </summary>
        /// <param name="angle">угол. если указать 0 то он будет смотреть как прочим спрайтам</param>
        /// <param name="fixangle">фиксировать ли угол</param>
        public void SetNpcFixedAngle(int angle, bool fixangle)
        {
            SetFixedAngle(angle, fixangle);
        }

        /// <summary>
        /// ставит Npc на нужную карту и в нужном месте
        /// </summary>
        /// <param name="position">чудо сатири - позиция, куда нужно встать</param>
        public void SetPostion(Vector3 position)
        {
            // Before Init finishes, the position call does nothing.
            if (!_isInit)
            {
                return;
            }
            _npcCompsData.Clip.transform.position = position;
        }

        /// <summary>
        /// ставит имя персонажу
        /// </summary>
        /// <param name="name">имя персонажа для суда</param>
        public void SetName(string name)
        {
            // The rename is ignored until Init has finished.
            if (!_isInit)
            {
                return;
            }
            _npcCompsData.Clip.name = name;
        }
        #endregion


        #region targeting

        /// <summary>
        /// Возвращает текущую цель Npc, если она есть
        /// </summary>
        /// <returns></returns>
        public TargetMono GetCurrentTarget()
        {
            return _currentTarget;
        }

        public void OccupyCurrentTarget()
        {
            if (_currentTarget != null)
            {
                // Marks the current target occupied. With no current target nothing changes.
                _currentTarget.Occupied = true;
            }
        }
        
        /// <summary>
        /// Возвращает прошлую цель НПС
        /// </summary>
        /// <returns></returns>
        public TargetMono GetPrevTarget()
        {
            return _prevTarget;
        }

        public void SetPrevTarget(TargetMono target)
        {
            _prevTarget = target;
        }

        public void GoToDynamicTarget(Action onPathcomplete, bool chaseTarget)
        {
            // With no dynamic target set, nothing happens. Otherwise the old path data is
            // released, the target and chase flag are set, a path search starts, and the
            // completion action is stored.
            if (_dynamicTarget != null)
            {
                AddLog("GoToDynamicTarget");
                _npcCompsData.AiPathScript.ReleasePathData();
                _npcCompsData.AiPathScript.SetTarget(_dynamicTarget.transform, chaseTarget);
                _npcCompsData.AiPathScript.SearchPath(_dynamicTarget.transform);
                _npcCompsData.AiPathScript.OnPathCompleteAction = onPathcomplete;
            }
        }

        public bool NewTargetEgualPrevious()
        {
            // If the previous target is null and a current one is set, the result is false. If
            // both are null, it is true. Otherwise the result is reference equality of the two.
            if ((_prevTarget == null) && (_currentTarget != null))
            {
                return false;
            }
            return _currentTarget == _prevTarget;
        }

        public void SetDynamicTarget(GameObject obj)
        {
            // Null is ignored, so this method cannot clear an existing dynamic target.
            if (obj != null)
            {
                AddLog("SetPathTarget: " + obj.gameObject.transform.GetInstanceID());
                _dynamicTarget = obj;
            }
        }

        public GameObject GetDynamicTarget()
        {
            return _dynamicTarget;
        }

        public void SetPathTarget(TargetMono target)
        {
            if (target != null)
            {
                AddLog("SetPathTarget: " + target.gameObject.transform.GetInstanceID());
            }
            // The current target always moves into _prevTarget before being replaced, and null is
            // accepted, which clears the current target.
            _prevTarget = _currentTarget;
            _currentTarget = target;
        }
        #endregion

        #region controllers

        /// <summary>
        /// Инициализация контроллера диалогов
        /// </summary>
        private void InitDialogController()
        {
            // The dialog prefab is loaded from Resources, parented to Face, offset to y 45 and z
            // -4.7, and its scale is reset to one after parenting.
            _dialogController = GameObjectManager.GOManager.LoadFromResources("Gui/Dialog").GetComponent<DialogController>();
            _dialogController.Init();
            GameObjectManager.GOManager.SetParent(Face.gameObject, _dialogController.gameObject);
            GameObjectManager.GOManager.SetZ(_dialogController.gameObject, -4.7f);
            GameObjectManager.GOManager.SetY(_dialogController.gameObject, 45);
            _dialogController.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Инициализация контроллера ника над головой, если он будет присутствовать у этого НПЦ
        /// </summary>
        private void InitTwitchUsernameNpcController()
        {
            // The username tag is parented to Face just under the dialog, at y 42 and z -4.5.
            _twitchUsernameNpcController = GameObjectManager.GOManager.LoadFromResources("Gui/TwitchUsernameOnNpc").GetComponent<TwitchUsernameNpcController>();
            _twitchUsernameNpcController.Init(this);
            GameObjectManager.GOManager.SetParent(Face.gameObject, _twitchUsernameNpcController.gameObject);
            GameObjectManager.GOManager.SetZ(_twitchUsernameNpcController.gameObject, -4.5f);
            GameObjectManager.GOManager.SetY(_twitchUsernameNpcController.gameObject, 42);
        }
        #endregion

        #region compsControll
        /// <summary>
        /// Включает отображение радиуса видимости
        /// </summary>
        public void ShowNpcSpot()
        {
            _npcCompsData.NpcSpot.gameObject.SetActive(true);
        }

        /// <summary>
        /// Выключает отображение радиуса видимости
        /// </summary>
        public void HideNpcSpot()
        {
            _npcCompsData.NpcSpot.gameObject.SetActive(false);
        }

        /// <summary>
        /// Показывает линию взгляда до цели
        /// </summary>
        public void ShowVisionRayToTarget(GameObject targetVector)
        {
            if (targetVector == null)
            {
                return;
            }
            // Resetting the counter restarts the ray's lifetime. Showing it again before it
            // expires extends the display.
            _rayVisionCnt = 0;
            _rayVisionTarget = targetVector;
            _showVisionRay = true;
            if (_npcCompsData.RayToDeadBody != null)
            {
                _npcCompsData.RayToDeadBody.gameObject.SetActive(true);
            }
        }

        private void UpdateRayVisionTarget()
        {
            if (!_showVisionRay || _rayVisionTarget == null)
            {
                return;
            }

            // The ray aims at a point 25 units above the target. Its sprite length is the 2D
            // distance from the sign anchor, and it is rotated to face that point.
            var p2 = new Vector2(_rayVisionTarget.transform.position.x, _rayVisionTarget.transform.position.y + 25f);
            var distance = Vector2.Distance(_npcCompsData.SignAncor.transform.position, p2);
            if (_npcCompsData.RayToDeadBody != null)
            {
                _npcCompsData.RayToDeadBody.dimensions = new Vector2(distance, 1);

                _npcCompsData.RayToDeadBody.transform.rotation = GameObjectManager.GOManager.FaceObject(_npcCompsData.SignAncor.transform.position, p2, GameObjectManager.GOManager.FacingDirection.RIGHT);
            }
            _rayVisionCnt++;

            // The counter passes 30 on the 31st update, when the ray hides. This only counts late
            // updates that go through the fixed-angle branch of UpdateFaceAngle.
            if (_rayVisionCnt > 30)
            {
                _showVisionRay = false;
                if (_npcCompsData.RayToDeadBody != null)
                {
                    _npcCompsData.RayToDeadBody.gameObject.SetActive(false);
                }
            }
        }

        public void SetPlayer()
        {
            StatusData.IsPlayer = true;
            // The player's vision spot is tinted grey and half transparent (alpha 125 of 255) and
            // shown.
            _npcCompsData.NpcSpot.color = new Color32(144, 144, 144, 125);
            ShowNpcSpot();
        }

        /// <summary>
        /// Обнулим npc-кос, электрошоком заткнем
        /// </summary>
        public void StunNpc()
        {
            // Stunning clears cop calling and drunk sleep, removes the highlight and blocks player
            // control. It then reruns UpdateSpecEffect so a stunned NPC in water gets the Drown
            // effect.
            StatusData.IsStuned = true;
            StatusData.IsCallingCops = false;
            StatusData.IsDrunkSleep = false;
            SetHighLight(false);
            if (StatusData.IsPlayer)
            {
                GameController.Instance.PlayerCanControll = false;
            }
            UpdateSpecEffect();
        }

        /// <summary>
        /// вернём управление после стана
        /// </summary>
        public void WakeNpc()
        {
            // Does nothing for an arrested NPC, or for the player once the game is lost. Otherwise
            // speed returns to normal and the alert flags clear.
            if (StatusData.IsArrested || (StatusData.IsPlayer && GameController.Instance.IsLoosedGame))
            {
                return;
            }
            _npcCompsData.AiPathScript.Speed = ParamsData.GetNormalSpeed();
            StatusData.IsStuned = false;
            StatusData.IsAlerted = false;
            StatusData.IsReportedToCops = false;
            // A GetUp clip plays only when one exists and the player is not carrying this NPC. Its
            // completion handler clears itself, runs WakeUpAction and switches to Stand.
            if ((_npcCompsData.AnimatorComp.GetClipByName(AnimationTypeE.GetUp.ToString()) != null) && (!NpcStatusDataController.CompareToStatus(this, NpcStatusDataController.StatusE.IsCarriedByPlayer)))
            {
                // если стан - сначала встаём
                LaunchAnimation(AnimationTypeE.GetUp);
                _npcCompsData.AnimatorComp.AnimationCompleted = (a, b) =>
                {
                    _npcCompsData.AnimatorComp.AnimationCompleted = null;
                    WakeUpAction();
                    _npcCompsData.GetNpc().AddLog("WakeNpc");
                    LaunchAnimation(AnimationTypeE.Stand);
                };
            }
            else
            {
                WakeUpAction();
            }
        }

        /// <summary>
        /// Action of waking up NPC
        /// </summary>
        /// 
        private void WakeUpAction()
        {
            // The player regains input, and any other NPC restarts its default behaviour.
            if (StatusData.IsPlayer)
            {
                GameController.Instance.PlayerCanControll = true;
            }
            else
            {
                BaseAiComp.LaunchDefaultBeh();
            }
        }
        #endregion

        #region temps&temps&temps....

        /// <summary>
        /// Отдай мне свою кепку
        /// </summary>
        /// <returns>Кепку</returns>
        public NpcInventory GetInventory()
        {
            return _npcInventory;
        }

        /// <summary>
        /// Включен ли игрок в список слежения камерой наблюдения
        /// </summary>
        /// <returns></returns>
        public bool GetUnderSurveillance()
        {
            return StatusData.UnderSurveillance;
        }

        /// <summary>
        /// Данные сообщения
        /// </summary>
        /// <returns></returns>
        public DialogController GetDialogController()
        {
            return _dialogController;
        }

        public AreaManager.Areas GetArea()
        {
            // Uses the same ray-cast position lookup as UpdateSpecEffect.
            return AreaManager.GetObjectArea(GetReyCastPosition());
        }

        #endregion

        #region destruct
        /// <summary>
        /// Удаляет НПЦ и все что связанно с ним
        /// </summary>
        public void Destruct()
        {
            // Frame callbacks are removed first, so none of them runs against the clip destroyed
            // at the end of this method.
            FrameCreator.RemoveFixed(UpdateClipObject);
            StopBodySearch();
            FrameCreator.RemoveLateUpdate(UpdateFaceAngle);
            NpcController.RemoveFromSpecList(this);

            // Вычтем из счётчика Npc его, если он там был
            if (ParamsData.GetAffectedOnCounter())
            {
                NpcController.ChangeNpcCounter(-1);
                ParamsData.SetAffectedOnCounter(false);
            }
            // grab all children objects which belong to this npc
            // uobjects and npc, they should be deleted with this npc

            if (Face != null)
            {
                // NPCs and objects parented under Face are destroyed with this one, through their
                // own controllers.
                NpcBaseAi[] npcBases = Face.GetComponentsInChildren<NpcBaseAi>();
                foreach (var npcBase in npcBases)
                {
                    NpcController.DestructNpc(npcBase.Npc);
                }

                UObjectBase[] uobjectBases = Face.GetComponentsInChildren<UObjectBase>();
                foreach (var uobjBase in uobjectBases)
                {
                    UObjectsController.DestructUObject(uobjBase);
                }
            }

            // если полицай - делаем кое какие доп. телодвижения
            if (StatusData.IsCop)
            {
                // For a cop, an arrested player raises the cop chase difficulty. A Ninja player is
                // also dropped from the investigation list and unmarked as reported. The arrest
                // reference is cleared for any cop.
                if (GameController.Instance.PoliceArrestNpc != null)
                {
                    if (GameController.Instance.PoliceArrestNpc.StatusData.IsPlayer)
                    {
                        NpcController.IncreaseCopChaseDifficulty();

                        if (NpcController.GetPlayer().StatusData.PlayerType.Equals(NpcStatusData.PlayerTypeE.Ninja))
                        {
                            GameController.Instance.GetInvestigationBodyList().Remove(NpcController.GetPlayer());
                            NpcController.GetPlayer().StatusData.IsReportedToCops = false;
                        }
                    }
                }
                GameController.Instance.NullPoliceArrestNpc();
            }

            // Ending messages are chosen from the dead and arrested flags, which stay set until
            // this point.
            if(StatusData.IsPlayer && StatusData.IsDead)
            {
                GameController.Instance.ShowMessage(GameController.ShowMessageE.Dead);
            }

            if(StatusData.IsPlayer && StatusData.IsArrested)
            {
                GameController.Instance.ShowMessage(GameController.ShowMessageE.Busted);
            }
            // References are cleared before the controllers and the clip are torn down.
            // UpdateFaceAngle can no longer look Face up again because it is already unregistered.
            Face = null;
            StatusData.CarriedBody = null;
            if (BaseAiComp != null)
            {
                BaseAiComp.Destruct();
            }
            BaseAiComp = null;

            if (_npcInventory != null)
            {
                _npcInventory.Clear();
            }

            if (_dialogController != null)
            {
                _dialogController.Destruct();
            }
            if (_twitchUsernameNpcController != null)
            {
                _twitchUsernameNpcController.Destruct();
            }
            // The clip is destroyed before the component data is released.
            UnityEngine.Object.Destroy(_npcCompsData.Clip);

            _npcCompsData.Destruct();
        }

        #endregion

        public void ResetToDefaultStatusParams()
        {
            // Clears transient AI states and the ray-cast shift, but leaves dead, arrested and
            // player flags untouched.
            ShiftRayCastCenter(Vector3.zero);
            StatusData.IsAlerted = false;
            StatusData.IsCallingCops = false;
            StatusData.IsDrunkSleep = false;
            StatusData.IsStuned = false;
            StatusData.InLove = false;
            StatusData.InAttack = false;
            StatusData.CanReactToDance = true;
            StatusData.CanReactToDance = true;
        }

        public void ShowPoints(int points, string text)
        {
            // Regular points are suppressed for dead or arrested NPCs, while combo points below
            // have no such check.
            if (StatusData.IsDead || StatusData.IsArrested)
            {
                return;
            }
            playerPointsController.AddPointsToLine(points, text, PlayerPoints.PointsTypeE.regular);
        }

        public void ShowComboPoints(int points, string text)
        {
            playerPointsController.AddPointsToLine(points, text, PlayerPoints.PointsTypeE.combo);
        }

        public void ShowVerticalRoadBloodTraceAndHideBody()
        {
            // The three blood-trace methods hide the body and then instantiate a prefab from
            // NpcCompsFarm, parented to the clip at z 0.05.
            BaseAiComp.HideBody();
            var boodTrace = UnityEngine.Object.Instantiate(NpcCompsFarm.Instance.BoodtraceVertical);
            GameObjectManager.GOManager.SetParent(_npcCompsData.Clip, boodTrace.gameObject);
            GameObjectManager.GOManager.SetZ(boodTrace.gameObject, 0.05f);
        }

        public void ShowHorizontalRoadBloodTraceAndHideBody()
        {
            BaseAiComp.HideBody();
            var boodTrace = UnityEngine.Object.Instantiate(NpcCompsFarm.Instance.BoodtraceHorizontal);
            GameObjectManager.GOManager.SetParent(_npcCompsData.Clip, boodTrace.gameObject);
            GameObjectManager.GOManager.SetZ(boodTrace.gameObject, 0.05f);
        }

        public void ShowBloodTraceEmm()
        {
            BaseAiComp.HideBody();
            var boodTrace = UnityEngine.Object.Instantiate(NpcCompsFarm.Instance.BoodtraceOnlyEmm);
            GameObjectManager.GOManager.SetParent(_npcCompsData.Clip, boodTrace.gameObject);
            GameObjectManager.GOManager.SetZ(boodTrace.gameObject, 0.05f);
        }

        public void ChangeAnimation()
        {
            // Swaps the whole animator library for the special one. LaunchAnimation then finds
            // clips only if their names exist in that library.
            _npcCompsData.AnimatorComp.Library = _npcCompsData.SpecialAnimation;
        }

        #region Private fields, metods, i. e. constructivism

        /// <summary>
        /// Поведение ИИ для данного экземпляра Npc
        /// </summary>
        public NpcBaseAi BaseAiComp;

        #region variables

        /// <summary>
        /// Сохраняет в себя ID инстанса игрового объекта, к которому привязан этот НПЦ
        /// </summary>
        private int       _instId;
        public GameObject SpawnedSource; // Откуда заспавнен НПС: с уровня или из редактора угара и пошлости

        /// <summary>
        /// Логгер для отладочной информации
        /// </summary>
        public ObjectLogger NpcLogger;

        /// <summary>
        /// Сколько блинов физического эмиттера крови ещё осталось вытассировать, после чего остановить
        /// эмиттер.
        /// </summary>
        private int _bloodSpillCnt;

        /// <summary>
        /// Инициализирован ли этот НПС или нет
        /// </summary>
        private bool _isInit;

        /// <summary>
        /// Цикл кадров для поиска тел
        /// </summary>
        private int _bodySearchFilter;

        /// <summary>
        /// Фильтр на "скан" игроков
        /// </summary>
        private int _playerSearchFilter;

        /// <summary>
        /// Текущая цель НПС
        /// </summary>
        private TargetMono _currentTarget;

        /// <summary>
        /// Динамическая цель НПС
        /// </summary>
        private GameObject _dynamicTarget;

        /// <summary>
        /// Прошлая цель НПС
        /// </summary>
        private TargetMono _prevTarget;

        /// <summary>
        /// ротация для объекта
        /// </summary>
        private Quaternion _rotation;

   

        /// <summary>
        /// Контроллер диалогов
        /// </summary>
        private DialogController _dialogController;

        /// <summary>
        /// Контроллер никнеймов
        /// </summary>
        private TwitchUsernameNpcController _twitchUsernameNpcController;

        /// <summary>
        /// Компонент - инвентарь
        /// </summary>
        private NpcInventory _npcInventory;

        /// <summary>
        /// Данные по объекту, если он - "лейаутовый". Если лейаут - null, то это - не объект лейаута
        /// </summary>
        private ObjectLayout _objectLayoutComp;

        /// <summary>
        /// показывает ли линию до трупа
        /// </summary>
        private bool _showVisionRay;

        /// <summary>
        /// Счётчик линии до цели
        /// </summary>
        private int    _rayVisionCnt;
        /// <summary>
        /// The label is translated once, when the object is constructed.
        /// </summary>
        private string _escapeString = Lang.Transl("Escape");

        /// <summary>
        /// цель линии до трупа - труп
        /// </summary>
        private GameObject _rayVisionTarget;

        /// <summary>
        /// таймера для отложенного исполнения действий
        /// </summary>
        private List<TimerCustom> _timerList = new List<TimerCustom>();

        /// <summary>
        /// Контроллер обозначений
        /// </summary>
        private readonly SignController _signController = new SignController();

        /// <summary>
        /// Стандартная позиция контроллера
        /// </summary>
        private Vector3 _defaultCharControllPos = Vector3.zero;

        /// <summary>
        /// Стандартное размещение над Npc дополнительных обозначений
        /// </summary>
        private Vector3 _defaultSignPos = Vector3.zero;

        /// <summary>
        /// Смещение луча рейкасти
        /// </summary>
        private Vector3 _rayCastPosShift = Vector3.zero;

        /// <summary>
        /// Контроллер эффекта всплытия очка
        /// </summary>
        private PlayerPointsController playerPointsController = new PlayerPointsController();

        /// <summary>
        /// флаг, сообщающий нужно ли фиксировать угол головы Npc, даже когда его
        /// тело движется, или давать головомоточным упыриям возможность свободно передвигаться
        /// </summary>
        private bool _isFixedAngle = true;

        /// <summary>
        /// Set from the clip name in Init and read only by log messages.
        /// </summary>
        public string NameCache = string.Empty;

        #endregion


        #endregion

        /// <summary>
        /// LaunchAnimation and Kill look up clips by the member name through ToString, so renaming
        /// a member breaks that lookup.
        /// </summary>
        public enum AnimationTypeE
        {
            Stand = 0,
            Dead = 1,
            Dying = 2,   
            Dance = 3,
            Walk = 4,
            PickSomebody = 5,
            PickedLoop = 6,
            Attack = 7,
            PointFinger = 8,
            CoverWithBag = 9,
            Arrest = 10,
            PickingBody = 11,
            BatonAttack = 12,
            Talk = 13,
            Squeeze = 14,
            Show = 15,
            Hide = 16,
            LowerBody = 17,
            SpecialWalk = 18,
            Fight = 19,
            LowKick = 20,
            BendDown = 21,
            BendUp = 22,
            Kiss1 = 23,
            Kiss2 = 24,
            Kiss3 = 25,
            GetUp = 26,
            Special = 27,
            Attack2 = 28,
            Attack3 = 29,
            ExhaustedGetUp = 30,
            ExhaustedGetDown = 31,
            Walk2 = 32,
            StartEngine = 33,
            Stand2 = 34,
            StealthWalk = 35,
            StealthStand = 36,
            Summon = 37,
            Run = 38,
        }

        /// <summary>
        /// Assigned in Init and never null afterwards, since Init adds the component when the
        /// prefab lacks it.
        /// </summary>
        private AlternativeAnimation npcBaseAlternativeAnimation;
        private int _depthModifier;

    }
}
