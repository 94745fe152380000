using UnityEngine;

namespace App.View
{
    /// <summary>The shadow's background as GameShadow makes and destructs it; nothing reads it.</summary>
    public class TKSprite
    {
        public TKSprite(GameObject clip)
        {
        }

        public void Destruct()
        {
        }
    }
}
