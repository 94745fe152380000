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
        /// Takes the spawner's "WsLayer" child and its label and marker (the spawner's view,
        /// Spawners/BaseNpcSpawner, holds them).
        /// </summary>
        public void Init(GameObject spawner)
        {
            _layer = spawner.GetChildByName("WsLayer");
            _label = _layer.GetChildByName("Label").GetComponent<tk2dTextMesh>();
            _renderer = _layer.GetChildByName("Renderer");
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
