/*
 * Builds tk2d sprite objects from one sprite collection. Init loads a shared sprite prefab and the
 * collection from Resources, and GetSprite clones the prefab and points its tk2dSprite at the
 * named sprite. GetSprite returns null until Init has found both assets.
 */
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.Core.SpriteManager
{
    public class SpriteCreator
    {
        private tk2dSpriteCollectionData _collection;
        private GameObject _prefab;
        private bool _isInit;
        private string _pathSpritePrefab = string.Empty;
        private string _pathCollection = string.Empty;

        private string _namePrefix = string.Empty;
        private string _nameSufix = string.Empty;

        public SpriteCreator( string pathCollection, string namePrefix = "")
        {
            _pathCollection = pathCollection;
            _pathSpritePrefab = "Core/SpritePrefab";
            _namePrefix = namePrefix;

            // With a prefix, created objects are named like "prefix [name]"; with no prefix, just
            // the sprite name.
            if (_namePrefix != string.Empty)
            {
                _namePrefix = _namePrefix + " [";
                _nameSufix = _nameSufix + "]";
            }
        }

        public void Init()
        {
            _prefab = Resources.Load(_pathSpritePrefab, typeof(GameObject)) as GameObject;
            _collection = Resources.Load(_pathCollection, typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;


            // Both assets must load, or GetSprite keeps returning null; Init can simply be called
            // again.
            if (_collection != null && _prefab != null)
            {
                _isInit = true;
            }
        }

        public bool IsInit()
        {
            return _isInit;
        }

        public GameObject GetSprite(string name)
        {
            if (!_isInit) return null;

            // The prefab must carry a tk2dSprite component, since the result of GetComponent is
            // used without a check.
            GameObject spriteObject = GOManager.Instantiate(_prefab);
            spriteObject.name = _namePrefix + name + _nameSufix;

            tk2dSprite sprite = spriteObject.GetComponent<tk2dSprite>();

            sprite.Collection = _collection;
            sprite.spriteId = sprite.GetSpriteIdByName(name);

            sprite.Build();

            return spriteObject;
        }

 
        public void Destruct()
        {
            _collection = null;
            _prefab = null;
        }


    }
}
