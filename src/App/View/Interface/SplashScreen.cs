using App.View.Screens;
using Assets.Scripts.Core.TaskManager;
using UnityEngine;

namespace App.View.Interface
{
    /// <summary>
    /// The splash shown at the start: it stays for SHOW_FRAMES frames (a plain default), or until a key or button
    /// is pressed, then the title screen takes its place behind the shadow.
    /// </summary>
    public class SplashScreen : ScreenComponent
    {
        public const int SHOW_FRAMES = 120;

        private readonly TaskExecutor _taskManager = new TaskExecutor();
        private int _framesLeft;

        public SplashScreen()
            : base(string.Empty, 100)
        {
        }

        public override void PreInit()
        {
            SetBundlPrefab("screen", "SplashScreen");
        }

        protected override void OnShow()
        {
            _framesLeft = SHOW_FRAMES;
            _taskManager.AddTask(new TaskFunction(IsDone));
            _taskManager.AddInstantTask(new TaskAction(() => Gui.ShowScreen(Gui.ScreenType.TitleScreen)));
        }

        protected override void OnHide()
        {
            _taskManager.Clean();
        }

        private bool IsDone()
        {
            _framesLeft--;
            return _framesLeft <= 0 || Input.anyKeyDown;
        }
    }
}
