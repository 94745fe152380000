// The game's loader of one picture from an address (a web address or a file) through the
// engine's WWW; the picture becomes a sprite, the child "WebImage" of this object, which the
// previews look up.
using System;
using UnityEngine;

namespace App.Core.ImageManager
{
    /// <summary>
    /// Load starts the download; each frame checks it, and once it is done the picture becomes
    /// the sprite "WebImage" under this object (in place of an earlier one) and the complete
    /// action runs once. A failed download logs its error, makes no sprite and still runs the
    /// action.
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
                var old = transform.Find("WebImage");
                if (old != null)
                {
                    DestroyImmediate(old.gameObject);
                }
                var rect = new Rect(0, 0, Texture.width, Texture.height);
                var image = tk2dSprite.CreateFromTexture(Texture, tk2dSpriteCollectionSize.ForTk2dCamera(), rect, Vector2.zero);
                image.name = "WebImage";
                image.transform.parent = transform;
                image.transform.localPosition = Vector3.zero;
                image.transform.localScale = Vector3.one;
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
