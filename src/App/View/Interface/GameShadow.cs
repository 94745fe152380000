/*
 * A full-screen fade overlay used for transitions and as a longer dimming shade. ShowAndHide
 * queues a timed sequence on one TaskExecutor: show, fade the background in, run the onHide
 * callbacks while the screen is covered, fade out, hide, and finally run onComplete. With a title,
 * it also fades a title in and out and can queue an isLoad check. ShowServerShadow and
 * HideServerShadow use the same executor for a partial dim with light and title that stays until
 * hidden. Callbacks build up in multicast delegates and are cleared after they fire.
 */
using System;
using App.View.Screens;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.TaskManager;
using UnityEngine;

namespace App.View.Interface
{
    public class GameShadow : VisualComponent
    {
        #region references

        private GameObject _bg;
        private GameObject _light;
        private GameObject _title;


        private Action _onHide;
        private Action _onComplete;
        private Alpha _alpha;
        private Alpha _alphaTitle;
        private TaskExecutor _taskExecutor = new TaskExecutor();
        private TKSprite _sprite;
        private bool _showTitle;

        #endregion references

        #region constructor

        public GameShadow()
            : base(string.Empty)
        {
        }

        #endregion constructor

        #region methods

        public override void PreInit()
        {
            SetBundlPrefab("gui", "Shadow");
        }

        protected override void InitChilds()
        {
            _bg     = GOManager.GetChildByName(_clip, "Bg");
            _light  = GOManager.GetChildByName(_clip, "Light");
            _title  = GOManager.GetChildByName(_clip, "Title");
            _alpha = new Alpha(_bg);
            _alphaTitle = new Alpha(_title);
            // The title starts transparent and inactive. Only the title sequence and the server
            // shadow turn it on.
            _alphaTitle.SetAlpha(0);
            _sprite = new TKSprite(_bg);

            GOManager.SetActive(_title, false);
        }

        protected override void DestructChilds()
        {
            _alpha.Destruct();
            _alpha = null;

            _alphaTitle.Destruct();
            _alphaTitle = null;

            _taskExecutor.Destruct();
            _taskExecutor = null;
            
            _sprite.Destruct();
            _sprite = null;
            
            _light = null;

            _title = null;

            _bg = null;
        }

        protected override void OnShow()
        {
            // Each show starts from a transparent background, so the queued FadeIn always rises
            // from 0.
            _alpha.SetAlpha(0);
        }

        protected override void OnHide()
        {

        }

        public void AddOnComplete(Action onComplete)
        {
            // Handlers build up with += until CheckComplete fires them and resets the delegate.
            _onComplete += onComplete;
        }

        public void AddOnHide(Action onHide)
        {
            _onHide += onHide;
        }

        private void CheckComplete()
        {
            // onComplete fires once, then is cleared so the next sequence starts empty.
            if (_onComplete != null)
                _onComplete();

            _onComplete = null;
        }

        public void ShowAndHide(Action onHide = null, Action onComplete = null, bool showTitle = false, Func<bool> isLoad = null)
        {
            // A call made while the overlay is visible returns early, so its onHide and onComplete
            // are never registered.
            if (IsShow())
                return;

            if (onComplete != null)
                _onComplete += onComplete;

            GOManager.SetActive(_light, false);

            // Adding null to a delegate is harmless, so onHide needs no null check here.
            _onHide += onHide;


            if (showTitle)
            {
                _title.SetActive(true);

                // Title timeline: show, fade the background to 1 over 10, pause 10, fade the title
                // in over 15, pause 15, then run onHide. Next comes the optional isLoad step,
                // queued with AddTask unlike the instant steps. Then come another background
                // fade-in, the title fade-out, the background fade to 0 over 15, a pause of 15,
                // Hide and onComplete.
                _taskExecutor.AddInstantTask(new TaskAction(Show));
                _taskExecutor.AddInstantTask(new TaskAction(StartShow, 1));
                _taskExecutor.Pause(10);

                _taskExecutor.AddInstantTask(new TaskAction(() => _alphaTitle.FadeIn(1, 15, true, 0)));
                _taskExecutor.Pause(15);

                _taskExecutor.AddInstantTask(new TaskAction(Invoke));
                if (isLoad != null)
                {
                    _taskExecutor.AddTask(new TaskFunction(isLoad));
                }

                _taskExecutor.AddInstantTask(new TaskAction(StartShow, 1));
                _taskExecutor.Pause(10);

                _taskExecutor.AddInstantTask(new TaskAction(() => _alphaTitle.FadeOut(0, 15, 0)));

                _taskExecutor.AddInstantTask(new TaskAction(StartHide, 0));
                // The 15 pause matches the 15-long fade-out, so Hide runs after the background has
                // faded.
                _taskExecutor.Pause(15);
                _taskExecutor.AddInstantTask(new TaskAction(Hide));
                _taskExecutor.AddInstantTask(new TaskAction(CheckComplete));
            }
            else
            {
                // Plain timeline: the background fades to 1 over 10 and a pause of 10 follows.
                // onHide runs while the screen is covered, then the background fades to 0 over 15
                // before Hide and onComplete.
                _taskExecutor.AddInstantTask(new TaskAction(Show));
                _taskExecutor.AddInstantTask(new TaskAction(StartShow, 1));
                _taskExecutor.Pause(10);

                _taskExecutor.AddInstantTask(new TaskAction(Invoke));

                _taskExecutor.AddInstantTask(new TaskAction(StartHide, 0));
                _taskExecutor.Pause(15);
                _taskExecutor.AddInstantTask(new TaskAction(Hide));
                _taskExecutor.AddInstantTask(new TaskAction(CheckComplete));
            }
        }

        /// <summary>
        /// Runs the queued onHide handlers once, at the covered moment, then clears them.
        /// </summary>
        private void Invoke()
        {
            if (_onHide != null)
            {
                _onHide();
                _onHide = null;
            }

            
        }
        private void StartShow(double alpha)
        {
            // The guard skips the fade when the component isn't initialized, so _alpha is not
            // touched after DestructChilds has nulled it.
            if(!_isInit)
                return;

            _alpha.FadeIn(alpha, 10, true, 0);
        }

        private void StartHide(double alpha)
        {
            if (!_isInit)
                return;

            _alpha.FadeOut(alpha, 15, 0);
        }

        private void StartShowTitle(double alpha)
        {
            if (!_isInit)
                return;

            _alphaTitle.FadeIn(alpha, 10, true, 0);
        }

        private void StartHideTitle(double alpha)
        {
            if (!_isInit)
                return;

            _alphaTitle.FadeOut(alpha, 15, 0);
        }

        /// <summary>
        /// Dims the background to 0.7 with the light and title on. Nothing here hides it, so it
        /// stays until HideServerShadow.
        /// </summary>
        public void ShowServerShadow()
        {
            if (IsShow())
                return;

            
            _title.SetActive(true);

            _taskExecutor.AddInstantTask(new TaskAction(Show));
            _taskExecutor.AddInstantTask(new TaskAction(() => GOManager.SetActive(_light, true)));
            _taskExecutor.AddInstantTask(new TaskAction(() => _alpha.FadeIn(0.7, 15, true, 0)));
            _taskExecutor.AddInstantTask(new TaskAction(() => _alphaTitle.FadeIn(1, 15, true, 0)));
        }

        public void HideServerShadow()
        {
            if (!IsShow())
                return;
            // The shade is held 30 longer before fading. Then the background goes to 0, the title
            // alpha goes to 0 and the light turns off. After 15 more the overlay hides.
            _taskExecutor.Pause(30);
            _taskExecutor.AddInstantTask(new TaskAction(() => _alpha.FadeOut(0, 15, 0)));
            _taskExecutor.AddInstantTask(new TaskAction(() => _alphaTitle.FadeIn(0, 15, true, 0)));
            _taskExecutor.AddInstantTask(new TaskAction(() => GOManager.SetActive(_light, false)));

            _taskExecutor.Pause(15);
            _taskExecutor.AddInstantTask(new TaskAction(Hide));
        }

        #endregion methods
    }
}
