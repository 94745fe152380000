using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Workshop
{
    /// <summary>
    /// The editor's marker of an NPC spawner: the spawner's child "WsLayer" with its name label
    /// ("Label", a text mesh) and the marker sprite ("Renderer") that takes the spawner's colour.
    /// Shown while editing, hidden in play.
    /// </summary>
    public class WorkshopNpcLayer
    {
        private GameObject _layer;
        private GameObject _renderer;
        private tk2dTextMesh _label;

        public bool IsInit()
        {
            return _layer != null;
        }

        /// <summary>
        /// Takes the spawner's "WsLayer" child, made with its label and marker when the spawner's
        /// view has none.
        /// </summary>
        public void Init(GameObject spawner)
        {
            _layer = spawner.GetChildByName("WsLayer");
            if (_layer == null)
            {
                _layer = new GameObject("WsLayer");
                _layer.transform.SetParent(spawner.transform, false);
                new GameObject("Label").transform.SetParent(_layer.transform, false);
                new GameObject("Renderer").transform.SetParent(_layer.transform, false);
            }
            var label = _layer.GetChildByName("Label");
            _label = label.GetComponent<tk2dTextMesh>() ?? label.AddComponent<tk2dTextMesh>();
            _renderer = _layer.GetChildByName("Renderer");
            if (_renderer.GetComponent<tk2dSprite>() == null)
            {
                _renderer.AddComponent<tk2dSprite>();
            }
        }

        public void SetActive(bool state)
        {
            _layer.SetActive(state);
        }

        public void SetLabel(string label)
        {
            _label.text = label;
        }

        public void SetColor(Color color)
        {
            _renderer.GetComponent<tk2dSprite>().color = color;
        }

        public GameObject GetRendererObject()
        {
            return _renderer;
        }
    }
}
