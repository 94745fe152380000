/*
 * Loads a texture from Resources by path and wraps it in a new tk2d sprite object sized for a tk2d
 * camera, with an optional static cache keyed by path. When caching is requested, the first load
 * for a path stores the texture and later calls reuse it without touching Resources.
 * RemoveFromCashe drops one entry, and CleanCache empties the whole cache and then asks Unity to
 * unload assets nothing references any more.
 */
using System.Collections.Generic;
using UnityEngine;

namespace App.Core.ImageManager
{
	public static class ImageLoader
    {
        private static Dictionary<string, Texture> _cachedTextures = new Dictionary<string, Texture>();

        public static GameObject LoadImage(string path, string name = "", bool cashe = false)
        {
            Texture tempTexture = null;

            if (cashe)
            {
                if (_cachedTextures.ContainsKey(path))
                {
                    tempTexture = _cachedTextures[path];
                }
                else
                {
                    tempTexture = Resources.Load(path, typeof(Texture)) as Texture;
                    // The entry is stored even when the load returns null, so later cached calls
                    // for this path return null without retrying until the entry is removed.
                    _cachedTextures.Add(path, tempTexture);
                }
            }
            else
            {
                tempTexture = Resources.Load(path, typeof(Texture)) as Texture;
            }

            if (!ReferenceEquals(tempTexture, null))
            {
                
                var rect = new Rect(0, 0, tempTexture.width, tempTexture.height);
                var pivot = new Vector2(0, 0);

                // The sprite's size settings come from the tk2d camera, so the sprite's on-screen
                // size follows that camera's setup.
                tk2dSpriteCollectionSize tempSpriteCollectionSize = tk2dSpriteCollectionSize.ForTk2dCamera();

                // The rect covers the whole texture, e.g. a 256x128 texture gives Rect(0, 0, 256,
                // 128).
                var obj = tk2dSprite.CreateFromTexture(tempTexture, tempSpriteCollectionSize, rect, pivot);

                // An empty name keeps whatever name tk2d gave the new object.
                if (name != string.Empty)
                {
                    obj.name = name;
                }

                return obj;
            }

            // Reached when the texture could not be loaded or the cache held null for this path.
            return null;
        }

        public static void RemoveFromCashe(string path)
        {
            if (_cachedTextures.ContainsKey(path))
            {
                _cachedTextures.Remove(path);
            }
        }

        public static void CleanCache()
        {
            _cachedTextures.Clear();
            Resources.UnloadUnusedAssets();
        }
    }
}
