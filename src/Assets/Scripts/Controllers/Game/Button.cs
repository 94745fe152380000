/*
 * Turns the GameObject this component sits on into a hover-and-click button made of two children,
 * "selected" and "normal". Hovering shows the "selected" child. Callbacks registered through
 * ActOnMouseDown and ActOnMouseUp run on press and release. ChangeOnClick makes it a two-state
 * toggle whose sprites swap between the from and to names in the "scGui" collection. Unity's mouse
 * messages drive it, so the object needs a Collider to receive them. Start must have run before
 * Change touches the children.
 */
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.SpriteManager;
using Assets.Scripts.Npc;
using System;
using UnityEngine;
namespace Assets.Scripts.Controllers.Game
{
    public class Button : MonoBehaviour
    {
        private GameObject _clip;
        private GameObject _selected;
        private GameObject _normal;
        /// <summary>
        /// Hover state, set by Select and reported by IsSelected.
        /// </summary>
        private bool _isSelected;
        private Action _onMouseDown;
        private Action _onMouseUp;
        /// <summary>
        /// Set only by ChangeOnClick; while it is null, clicks swap no sprites.
        /// </summary>
        private Action _change;
        /// <summary>
        /// Toggle state, flipped after each release. While false, a press and its release both show
        /// the to sprites; while true, they show the from sprites.
        /// </summary>
        private bool _on;
        private string _from;
        private string _to;

        private void Start()
        {
            _clip = gameObject;
            _selected = GOManager.GetChildByName(_clip, "selected");
            _normal = GOManager.GetChildByName(_clip, "normal");
            _isSelected = false;
            _selected.SetActive(false);
            _normal.SetActive(true);
        }

        public void ChangeOnClick(string from, string to)
        {
            _from = from;
            _to = to;

            _change = Change;

        }

        private void Change()
        {
            // The highlighted sprite name is the base name with "Highlight" appended, e.g. from
            // "Play" the selected child gets "PlayHighlight" and the normal child gets "Play".
            if (_on)
            {
                SpriteManager.SetSprite(_selected.GetComponent<tk2dSprite>(), "scGui", _from + "Highlight");
                SpriteManager.SetSprite(_normal.GetComponent<tk2dSprite>(), "scGui", _from);
            }
            else
            {
                SpriteManager.SetSprite(_selected.GetComponent<tk2dSprite>(), "scGui", _to + "Highlight");
                SpriteManager.SetSprite(_normal.GetComponent<tk2dSprite>(), "scGui", _to);
            }

        }

        public void Select(bool act = true)
        {
            // Guards calls made before Start has looked up the child.
            if (_selected != null)
            {
                _selected.SetActive(act);
            }
            _isSelected = act;
        }

        public bool IsSelected()
        {
            return _isSelected;
        }

        public void ActOnMouseDown(Action act)
        {
            _onMouseDown = act;
        }

        public void ActOnMouseUp(Action act)
        {
            _onMouseUp = act;
        }

        public void OnMouseEnter()
        {
            Select();
        }

        public void OnMouseExit()
        {
            Select(false);
        }

        public void OnMouseDown()
        {
            if (_change != null)
            {
                _change();
            }
            if (_onMouseDown != null)
            {
                _onMouseDown();
            }
        }

        public void OnMouseUp()
        {
            // Change runs on both press and release, and _on flips only after the release call, so
            // both calls draw the same state.
            if (_change != null)
            {
                _change();
            }
            _on = !_on;
            if (_onMouseUp != null)
            {
                _onMouseUp();
            }
        }
    }
}
