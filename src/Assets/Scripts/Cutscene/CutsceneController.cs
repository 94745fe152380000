/*
 * Plays one cutscene at a time using only static state. Init finds the scene objects, loads the
 * prefab picked by the enum, sets up each sub-controller, starts the prefab's behaviour, and
 * schedules the skip button and the progress bar on counted timers. FixedUpdate ticks those
 * timers, and Update watches for skip input. SkipCutscene runs the overlay, then stops the
 * behaviour, calls CutsceneFinished and loads MainMenu. CutsceneFinished restores the fixed time
 * step, hides the UI and calls Destruct to release the controllers. Timers only advance while a
 * CutsceneController instance in the scene is getting FixedUpdate calls.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Cutscene.Controllers;
using Assets.Scripts.Npc;
using Holoville.HOTween;
using InControl;
using UnityEngine;
using Random = System.Random;
using App.View;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;

namespace Assets.Scripts.Cutscene
{
    /// <summary>
    /// Основной класс контроля сцен
    /// </summary>
    public class CutsceneController : MonoBehaviour
    {
        #region Fields

        /// <summary>
        /// Pause(frames) sets it to false and its timer sets it back to true. Nothing in this class
        /// reads it.
        /// </summary>
        public static bool IsPaused = false;
        /// <summary>
        /// Init sets it to true. The first skip press clears it, which blocks further skips and
        /// also stops FixedUpdate from ticking any timer.
        /// </summary>
        private static bool _isSkippable = true;
        /// <summary>
        /// Static and shared by every instance. Entries are added by AddTimer and ticked by
        /// FixedUpdate; nothing here removes them.
        /// </summary>
        private static readonly List<TimerCustom> TimerList = new List<TimerCustom>();
        /// <summary>
        /// Set after any timer callback, including one that runs at once. Nothing in this class
        /// reads it.
        /// </summary>
        private static bool _completed = false;

        /// <summary>
        /// Время замедления
        /// </summary>
        private static float _delta;

        /// <summary>
        /// Корневой объект расципривки
        /// </summary>
        private static GameObject _root;

        /// <summary>
        /// Камера диалога
        /// </summary>
        private static tk2dCamera _cameraZoom;

        /// <summary>
        /// Камера оверлея
        /// </summary>
        private static tk2dCamera _cameraGui;

        /// <summary>
        /// Полоска загрузки
        /// </summary>
        private static tk2dClippedSprite _progress;

        /// <summary>
        /// Init hides it after a 30-count timer, and ShowLogo shows it again on skip or finish.
        /// </summary>
        private static GameObject _logo;
        private static UIButton _skipButton;

        /// <summary>
        /// Диалог
        /// </summary>
        private static GameObject _cutScene;

        /// <summary>
        /// Taken from the loaded prefab. StartBeh starts it and SkipCutscene stops it.
        /// </summary>
        private static CutsceneComponent _cutComponent;
        /// <summary>
        /// Background collection name that Init passes to CutsceneBgController.
        /// </summary>
        private static string _cutCollection;
        /// <summary>
        /// Seconds the progress bar takes to fill, chosen per cutscene in Init.
        /// </summary>
        private static float _cutDuration;
        /// <summary>
        /// Init resets it to false and CutsceneFinished sets it to true. While it is true, Update
        /// ignores all input.
        /// </summary>
        public static bool IsFinished;
        
        #endregion



        #region Properties

        /// <summary>
        /// Флаг процесса диалога
        /// </summary>
        public static bool IsCutscenePlaying { get; private set; }

        #endregion



        /// <summary>
        /// Init maps each value to a prefab Cutscene_N and a collection scCutsceneN. The N does not
        /// follow the order here: FirstMurder uses 3 and BikersRide uses 2.
        /// </summary>
        public enum CutscenesEn
        {
            Intro,
            FirstMurder,
            BikersRide,
            BusToVegas,
            PavementWalk,
            RoadAccident,
            SinkingYacht,
            ForestCrash,
            AmbulanceTrip,
            PartyBus,
            Campus,
            Halloween,
            NewsMessage,
            MaskPickUp,
            Underground,
            Drugged,
            VanKiller
        }

        #region Public methods

        /// <summary>
        /// Инициализация сцены диалога
        /// </summary>
        /// <param name="dialog">Диалог</param>
        public static void Init(CutscenesEn dialog)
        {
            // The scene needs objects with these names. If CameraZoom or CameraCinematic is
            // missing, GetComponent is called on null and throws.
            _root = GameObject.Find("AssetRootCutscene");
            _cameraZoom = GameObject.Find("CameraZoom").GetComponent<tk2dCamera>();
            _cameraGui = GameObject.Find("CameraCinematic").GetComponent<tk2dCamera>();

            // InitLogo schedules the timer that shows the skip button. InitProgressBar needs
            // _cameraGui, which is assigned above.
            InitLogo();
            InitProgressBar();

            IsCutscenePlaying = true;
            // Keeps the screen awake during playback. The callback in SkipCutscene restores the
            // system setting.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            // An existing object named Cutscene is renamed and disabled, so only the prefab loaded
            // below carries that name while active.
            var cut = GameObject.Find("Cutscene");
            if (cut != null)
            {
                cut.name = "Cutscene (Base)";
                cut.SetActive(false);
            }

            // Resets the flags a previous run may have changed, so Update accepts a skip again.
            IsFinished = false;
            _isSkippable = true;

            // For example, Campus loads Cutscene_11 with collection scCutscene11 and sets a 40 s
            // progress bar.
            switch (dialog)
            {
                case CutscenesEn.Intro:
                    {
                        _cutScene = GOManager.LoadFromResources("Cutscene/Cutscene_1", _root);
                        _cutCollection = "scCutscene1";
                        _cutDuration = 66.0f;
                        break;
                    }
                case CutscenesEn.BikersRide:
                    {
                        _cutScene = GOManager.LoadFromResources("Cutscene/Cutscene_2", _root);
                        _cutCollection = "scCutscene2";
                        _cutDuration = 60.75f;
                        break;
                    }
                case CutscenesEn.FirstMurder:
                    {
                        _cutScene = GOManager.LoadFromResources("Cutscene/Cutscene_3", _root);
                        _cutCollection = "scCutscene3";
                        _cutDuration = 28.0f;
                        break;
                    }
                case CutscenesEn.BusToVegas:
                    {
                        _cutScene = GOManager.LoadFromResources("Cutscene/Cutscene_4", _root);
                        _cutCollection = "scCutscene4";
                        _cutDuration = 61.0f;
                        break;
                    }
                case CutscenesEn.PavementWalk:
                    {
                        _cutScene = GOManager.LoadFromResources("Cutscene/Cutscene_5", _root);
                        _cutCollection = "scCutscene5";
                        _cutDuration = 61.5f;
                        break;
                    }
                case CutscenesEn.RoadAccident:
                    {
                        _cutScene = GOManager.LoadFromResources("Cutscene/Cutscene_6", _root);
                        _cutCollection = "scCutscene6";
                        _cutDuration = 76.0f;
                        break;
                    }
                case CutscenesEn.SinkingYacht:
                    {
                        _cutScene = GOManager.LoadFromResources("Cutscene/Cutscene_7", _root);
                        _cutCollection = "scCutscene7";
                        _cutDuration = 75.0f;
                        break;
                    }
                case CutscenesEn.ForestCrash:
                    {
                        _cutScene = GOManager.LoadFromResources("Cutscene/Cutscene_8", _root);
                        _cutCollection = "scCutscene8";
                        _cutDuration = 95.0f;
                        break;
                    }
                case CutscenesEn.AmbulanceTrip:
                    {
                        _cutScene = GOManager.LoadFromResources("Cutscene/Cutscene_9", _root);
                        _cutCollection = "scCutscene9";
                        _cutDuration = 87.0f;
                        break;
                    }
                case CutscenesEn.PartyBus:
                    {
                        _cutScene = GOManager.LoadFromResources("Cutscene/Cutscene_10", _root);
                        _cutCollection = "scCutscene10";
                        _cutDuration = 54.0f;
                        break;
                    }
                case CutscenesEn.Campus:
                    {
                        _cutScene = GOManager.LoadFromResources("Cutscene/Cutscene_11", _root);
                        _cutCollection = "scCutscene11";
                        _cutDuration = 40.0f;
                        break;
                    }
                case CutscenesEn.Halloween:
                    {
                        _cutScene = GOManager.LoadFromResources("Cutscene/Cutscene_12", _root);
                        _cutCollection = "scCutscene12";
                        _cutDuration = 52.0f;
                        break;
                    }
                case CutscenesEn.NewsMessage:
                    {
                        _cutScene = GOManager.LoadFromResources("Cutscene/Cutscene_13", _root);
                        _cutCollection = "scCutscene13";
                        _cutDuration = 25.0f;
                        break;
                    }
                case CutscenesEn.MaskPickUp:
                    {
                        _cutScene = GOManager.LoadFromResources("Cutscene/Cutscene_14", _root);
                        _cutCollection = "scCutscene14";
                        _cutDuration = 25.0f;
                        break;
                    }
                case CutscenesEn.Underground:
                    {
                        _cutScene = GOManager.LoadFromResources("Cutscene/Cutscene_15", _root);
                        _cutCollection = "scCutscene15";
                        _cutDuration = 105.5f;
                        break;
                    }
                case CutscenesEn.Drugged:
                    {
                        _cutScene = GOManager.LoadFromResources("Cutscene/Cutscene_16", _root);
                        _cutCollection = "scCutscene16";
                        _cutDuration = 20.5f;
                        break;
                    }
                case CutscenesEn.VanKiller:
                    {
                        _cutScene = GOManager.LoadFromResources("Cutscene/Cutscene_17", _root);
                        _cutCollection = "scCutscene17";
                        _cutDuration = 105.5f;
                        break;
                    }
                // None of the declared values reach this case. Only an integer cast to the enum
                // outside them does, and it gets the Intro settings.
                default:
                    {
                        _cutScene = GOManager.LoadFromResources("Cutscene/Cutscene_1", _root);
                        _cutCollection = "scCutscene1";
                        _cutDuration = 66.0f;
                        break;
                    }
            }
            _cutScene.name = "Cutscene";

            // If the prefab has no CutsceneComponent, the StartBeh call below throws.
            _cutComponent = _cutScene.GetComponent<CutsceneComponent>();

            // Saves the current fixed step so CutsceneFinished can restore it. FixedUpdate ticks
            // the timers, so their counts run in 0.02 s steps while the cutscene plays.
            _delta = Time.fixedDeltaTime;
            Time.fixedDeltaTime = 0.02f;

            // Interaction with hierarchy controllers

            CutsceneImageController.Init(_cutScene);
            // The background controller is the only one that also receives the collection name.
            CutsceneBgController.Init(_cutScene, _cutCollection);
            CutsceneEffectController.Init(_cutScene);
            CutsceneAnimController.Init(_cutScene);
            CutsceneMovementController.Init(_cutScene);
            // The overlay and text controllers work on the GUI camera, while zoom uses the dialog
            // camera and the scene.
            CutsceneOverlayController.Init(_cameraGui);
            CutsceneTextController.Init(_cameraGui);
            CutsceneZoomController.Init(_cameraZoom, _cutScene);

            // Starts only after every sub-controller above has been given the scene.
            _cutComponent.StartBeh();

            // After a 30-count timer the progress bar starts filling over _cutDuration.
            Pause(30, () => StartProgress(_cutScene));
        }

        /// <summary>
        /// Reached through SkipCutscene. _skipButton must already be set by InitLogo, or the call
        /// below throws.
        /// </summary>
        public static void CutsceneFinished()
        {
            // Restores the fixed step saved in Init.
            Time.fixedDeltaTime = _delta;

            IsFinished = true;
            _skipButton.gameObject.SetActive(false);

            ShowLogo();
            IsCutscenePlaying = false;
            if (_progress != null)
                _progress.gameObject.SetActive(false);
            // Destruct clears only the root, the cameras and the scene. The logo, skip button,
            // progress bar and component references are kept.
            Destruct();
        }

        /// <summary>
        /// Tears down every sub-controller, including CutsceneAudioController, which Init does not
        /// set up, then drops the scene references.
        /// </summary>
        public static void Destruct()
        {
            CutsceneTextController.Destruct();
            CutsceneBgController.Destruct();
            CutsceneImageController.Destruct();
            CutsceneEffectController.Destruct();
            CutsceneAnimController.Destruct();
            CutsceneZoomController.Destruct();
            CutsceneAudioController.Destruct();
            CutsceneMovementController.Destruct();
            CutsceneOverlayController.Destruct();

            _root = null;
            _cameraZoom = null;
            _cameraGui = null;
            _cutScene = null;
        }

        /// <summary>
        /// Sets IsPaused to false now, and to true when the frames count runs out.
        /// </summary>
        public static void Pause(int frames)
        {
            IsPaused = false;
            AddTimer(frames, PauseFinish);
        }
        /// <summary>
        /// Runs act after the count runs out. A count of 0 runs it at once, inside this call.
        /// </summary>
        public static void Pause(int sec, Action act)
        {
            AddTimer(sec, act);
        }

        private static void PauseFinish()
        {
            IsPaused = true;
        }

        /// <summary>
        /// The first press of Action1 on the active InControl device, or of Escape, starts a skip.
        /// </summary>
        public void Update()
        {
            if (IsFinished)
                return;
            bool isPressed = (InputManager.ActiveDevice != null && InputManager.ActiveDevice.Action1.WasPressed) ||
                Input.GetKeyDown(KeyCode.Escape);
            if (isPressed && _isSkippable)
            {
                // Cleared before SkipCutscene, so a second press during the overlay cannot start
                // another skip. It also freezes all timers in FixedUpdate.
                _isSkippable = false;
                ShowLogo();
                _skipButton.gameObject.SetActive(false);

                SkipCutscene();
            }
        }

        /// <summary>
        /// Called from Update, from the skip button, or by other code. The overlay callback does
        /// all the teardown.
        /// </summary>
        public static void SkipCutscene()
        {
            CutsceneOverlayController.OverlayOnSkip(() =>
            {
                // Null if Init never assigned it, and in that case stopping is skipped.
                if (_cutComponent != null)
                    _cutComponent.StopBeh();
                // Undoes the NeverSleep set in Init.
                Screen.sleepTimeout = SleepTimeout.SystemSetting;
                CutsceneFinished();
                // Loads the menu only after CutsceneFinished has torn the scene down.
                Application.LoadLevel("MainMenu");
            });
        }

        #endregion



        #region Private methods

        /// <summary>
        /// The scene needs an object named Button with a UIButton. An object named Logo is
        /// optional.
        /// </summary>
        private static void InitLogo()
        {
            _logo = GameObject.Find("Logo");
            _skipButton = GameObject.Find("Button").GetComponent<UIButton>();
            _skipButton.gameObject.SetActive(false);

            var textLabelSkip = new NGUITextLabel(GOManager.GetChildByName(_skipButton.gameObject, "Label"));
            textLabelSkip.SetText(Lang.Transl("skip").ToUpper());

            // Adds the handler only when the list is empty, so calling Init again does not stack
            // click handlers.
            if (_skipButton.onClick.Count == 0)
                EventDelegate.Add(_skipButton.onClick, SkipButtonPush);

            // Without a logo this timer is never added, and nothing in this class shows the skip
            // button.
            if (_logo != null)
            {
                Pause(30, () => {
                    _logo.SetActive(false);
                    _skipButton.gameObject.SetActive(true);
                });
            }
        }

        private static void ShowLogo()
        {
            // Resets the zoom so the logo is shown on an unzoomed view.
            CutsceneZoomController.ResetZoom();
            if (_logo != null)
                _logo.SetActive(true);
        }

        private static void SkipButtonPush()
        {
            _skipButton.gameObject.SetActive(false);
            SkipCutscene();
        }

        private static void InitProgressBar()
        {
            // The GUI camera needs a child Cinematic with a child Progress holding a
            // tk2dClippedSprite.
            var cinematic = GOManager.GetChildByName(_cameraGui.gameObject, "Cinematic");
            var progress = GOManager.GetChildByName(cinematic, "Progress");
            _progress = progress.GetComponent<tk2dClippedSprite>();
        }

        public static void StartProgress(GameObject cut)
        {
            // Called after the 30-count delay. A null scene means there is nothing to track, so
            // the bar stays as it is.
            if (cut == null)
                return;
            try
            {
                // Starts with zero width and tweens linearly to full width. For Intro at 66 s the
                // bar is half full at 33 s.
                _progress.ClipRect = new Rect(0f, 0f, 0f, 1f);
                _progress.gameObject.SetActive(true);

                var rect = new Rect(0f, 0f, 1f, 1f);
                HOTween.To(_progress, _cutDuration, new TweenParms().Prop("ClipRect", rect).Ease(EaseType.Linear));
            }
            catch
            {
                // Getting exception if we call preview returned to menu
            }
        }

        /// <summary>
        /// A count of 0 calls onComplete right away, without a timer. Any other count is handled by
        /// TimerCustom, which gets nullAfterComplete unchanged.
        /// </summary>
        public static void AddTimer(int cnt, Action onComplete, bool nullAfterComplete = true)
        {
            if (cnt == 0)
            {
                if (onComplete != null)
                    onComplete();
                _completed = true;
                return;
            }
            var t = new TimerCustom();
            // Wraps the callback so _completed is set after it, and a null onComplete still marks
            // completion.
            t.InitTimer(cnt, () => {
                if (onComplete != null)
                    onComplete();
                _completed = true;
            }, nullAfterComplete);

            TimerList.Add(t);
        }

        /// <summary>
        /// Once a skip has started, pending timers stop, so for example the progress bar never
        /// starts if skip comes first.
        /// </summary>
        public void FixedUpdate()
        {
            if (!_isSkippable)
                return;
            for (int i = 0; i < TimerList.Count; i++)
            {
                TimerList[i].ProcessTimer();
            }
        }

        #endregion
    }
}
