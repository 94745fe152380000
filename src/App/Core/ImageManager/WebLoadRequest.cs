// The game's loader of one picture from an address (a web address or a file) through the
// engine's WWW; the picture becomes the texture of this object's renderer.
using System;
using UnityEngine;

namespace App.Core.ImageManager
{
    /// <summary>
    /// Load starts the download; each frame checks it, and once it is done the texture is put
    /// on the renderer (one is added if the object has none) and the complete action runs once.
    /// A failed download logs its error and still runs the action.
    /// </summary>
    public class WebLoadRequest : MonoBehaviour
    {
        public string Path = string.Empty;

        public Texture2D Texture;

        private WWW _www;
        private Action _onComplete;

        public void Load(string path)
        {
            Path = path;
            Texture = null;
            _www = new WWW(path);
        }

        public void SetOnCompleteAction(Action onComplete)
        {
            _onComplete = onComplete;
        }

        void Update()
        {
            if (_www == null || !_www.isDone)
            {
                return;
            }
            var www = _www;
            _www = null;
            if (www.error != null)
            {
                Debug.Log("WebLoadRequest " + Path + ": " + www.error);
            }
            else
            {
                Texture = www.texture;
                var rend = GetComponent<Renderer>();
                if (rend == null)
                {
                    rend = gameObject.AddComponent<MeshRenderer>();
                }
                rend.material.mainTexture = Texture;
            }
            www.Dispose();
            if (_onComplete != null)
            {
                var act = _onComplete;
                _onComplete = null;
                act();
            }
        }
    }
}
