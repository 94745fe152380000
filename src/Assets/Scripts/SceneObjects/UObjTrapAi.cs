using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Trap. Works as UObjBookshelfAi: the player rigs it; after STANDART_DELAY it hits the first
    /// living character other than the player within 15 units, once; its status bar keeps the
    /// default text.
    /// </summary>
    public class UObjTrapAi : UObjBookshelfAi
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            StatusBarText = "USE";
        }
    }
}
