using System.Collections.Generic;
using Assets.Scripts.Workshop.Windows;

namespace Assets.Scripts.Workshop
{
    /// <summary>
    /// The editor's windows, each under its id: a window registers itself when it is initialised,
    /// HideWindow hides one by id and OpenMenu shows the editor's menu window. The track creator
    /// window always exists, so the tracks of a loaded level can be put in it.
    /// </summary>
    public class WindowsController
    {
        public enum WindowTidE
        {
            ContexMenu,
            Menu,
            SavePublish,
        }

        private static readonly WindowsController _instance = new WindowsController();

        public static WindowsController Instance
        {
            get { return _instance; }
        }

        public TrackCreatorWindow TrackCreatorWindow = new TrackCreatorWindow();

        private readonly Dictionary<WindowTidE, WindowBase> _windows = new Dictionary<WindowTidE, WindowBase>();

        /// <summary>A window registered again under the same id replaces the earlier one.</summary>
        public static void RegisterWindow(WindowTidE windowTid, WindowBase window)
        {
            _instance._windows[windowTid] = window;
        }

        private static WindowBase GetWindow(WindowTidE windowTid)
        {
            WindowBase window;
            _instance._windows.TryGetValue(windowTid, out window);
            return window;
        }

        /// <summary>Hides the window registered under the id; no window, nothing to hide.</summary>
        public static void HideWindow(WindowTidE windowTid)
        {
            WindowBase window = GetWindow(windowTid);
            if (window != null)
            {
                window.HideOutWindow();
            }
        }

        /// <summary>Shows the editor's menu window, if one is registered.</summary>
        public static void OpenMenu()
        {
            WindowBase menu = GetWindow(WindowTidE.Menu);
            if (menu != null)
            {
                menu.ShowInWindow(null);
            }
        }
    }
}
