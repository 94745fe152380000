using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace App.View.Screens
{
    /// <summary>
    /// A piece of the interface built from a view in Resources: Init loads the view (named by
    /// PreInit through SetBundlPrefab), places it at its depth under the interface root and lets
    /// the subclass bind its children; Show and Hide switch the view on and off around the
    /// subclass's OnShow and OnHide.
    /// </summary>
    public class VisualComponent
    {
        protected GameObject _clip;
        protected bool _isInit;

        private readonly string _name;
        private string _bundle = string.Empty;
        private string _prefab = string.Empty;
        private bool _isShow;
        protected int _number;

        public VisualComponent(string name = "")
        {
            _name = name;
        }

        /// <summary>Names the view to load; called at the start of Init.</summary>
        public virtual void PreInit()
        {
        }

        protected virtual void InitChilds()
        {
        }

        protected virtual void DestructChilds()
        {
        }

        protected virtual void OnShow()
        {
        }

        protected virtual void OnHide()
        {
        }

        public virtual void OnCompleteShow()
        {
        }

        /// <summary>
        /// The view comes from Resources/Gui/&lt;Bundle&gt;/&lt;prefab&gt; ("gui" is the Gui
        /// folder itself), e.g. ("screen", "BoardScreen") loads Gui/Screen/BoardScreen.
        /// </summary>
        protected void SetBundlPrefab(string bundle, string prefab)
        {
            _bundle = bundle;
            _prefab = prefab;
        }

        public static string ViewPath(string bundle, string prefab)
        {
            if (string.IsNullOrEmpty(bundle) || bundle.ToLower() == "gui")
                return "Gui/" + prefab;
            return "Gui/" + char.ToUpper(bundle[0]) + bundle.Substring(1) + "/" + prefab;
        }

        public void Init()
        {
            Init(_number);
        }

        /// <summary>
        /// Loads the view hidden, at local z = number under the interface root (a lower number
        /// sits nearer the camera), binds its children and marks the component ready. A second
        /// call does nothing.
        /// </summary>
        public virtual void Init(int number)
        {
            if (_isInit)
                return;
            _number = number;
            PreInit();
            _clip = GOManager.LoadFromResources(ViewPath(_bundle, _prefab), Gui.Root);
            if (_clip == null)
            {
                Debug.LogError("No view " + ViewPath(_bundle, _prefab));
                return;
            }
            _clip.name = string.IsNullOrEmpty(_name) ? _prefab : _name;
            GOManager.SetZ(_clip, number, true);
            _clip.SetActive(false);
            InitChilds();
            _isInit = true;
        }

        public bool IsInit()
        {
            return _isInit;
        }

        public bool IsShow()
        {
            return _isShow;
        }

        /// <summary>Switches the view on; a component not yet initialised is initialised first.</summary>
        public void Show()
        {
            if (!_isInit)
                Init(_number);
            if (_isShow || !_isInit)
                return;
            _isShow = true;
            _clip.SetActive(true);
            OnShow();
            OnCompleteShow();
        }

        public void Hide()
        {
            if (!_isShow)
                return;
            _isShow = false;
            _clip.SetActive(false);
            OnHide();
        }

        /// <summary>Switches the view's object on or off, as shown or not.</summary>
        public void SetActive(bool active)
        {
            if (_clip != null)
                _clip.SetActive(active);
        }

        /// <summary>Puts the view under another object, keeping its depth.</summary>
        public void SetParent(GameObject parent)
        {
            if (_clip == null)
                return;
            GOManager.SetParent(parent, _clip, true);
            GOManager.SetZ(_clip, _number, true);
        }

        public void SetZIndex(float z)
        {
            GOManager.SetZ(_clip, z, true);
        }
    }
}
