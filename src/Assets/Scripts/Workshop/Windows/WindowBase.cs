using System;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Workshop.Windows
{
    /// <summary>
    /// An editor window: an NGUI panel whose contents sit under its "DragContent" child. Init
    /// registers it with the WindowsController under its id and leaves it hidden; ShowInWindow
    /// shows it (in the editor's play mode only when CanShowInPlayMode), HideOutWindow hides it.
    /// </summary>
    public class WindowBase
    {
        public bool CanShowInPlayMode = false;

        protected UIPanel Window;
        protected Transform DragContent;

        public void Init(UIPanel window, WindowsController.WindowTidE windowTid)
        {
            Window = window;
            DragContent = window.gameObject.GetChildByName("DragContent").transform;
            window.gameObject.SetActive(false);
            WindowsController.RegisterWindow(windowTid, this);
        }

        /// <summary>Wraps a button of the window; its click runs the action.</summary>
        public ButtonBase AddButton(UIButton button, Action action)
        {
            var buttonBase = new ButtonBase();
            buttonBase.Init(button, action);
            return buttonBase;
        }

        public void SetPosition(Vector3 position)
        {
            Window.transform.localPosition = position;
        }

        /// <summary>
        /// Shows the window and then runs onShow. While a level is played from the editor, a
        /// window that cannot show in play mode stays hidden and onShow does not run.
        /// </summary>
        public void ShowInWindow(Action onShow)
        {
            if (GameController.Instance.IsWorkshopPlayMode && !CanShowInPlayMode)
            {
                return;
            }
            Window.gameObject.SetActive(true);
            if (onShow != null)
            {
                onShow();
            }
        }

        public void HideOutWindow()
        {
            Window.gameObject.SetActive(false);
        }
    }
}
