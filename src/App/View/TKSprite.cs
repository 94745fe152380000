using UnityEngine;

namespace App.View
{
    /// <summary>Holds the tk2dSprite of an object (the shadow's background) until Destruct.</summary>
    public class TKSprite
    {
        private tk2dSprite _sprite;

        public TKSprite(GameObject clip)
        {
            if (clip != null)
                _sprite = clip.GetComponent<tk2dSprite>();
        }

        public void Destruct()
        {
            _sprite = null;
        }
    }
}
