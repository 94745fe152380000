using Assets.Scripts.Controllers.Game;
using UnityEngine;

namespace Assets.Scripts.Workshop
{
    /// <summary>
    /// On the "Item" object of an editor scroll entry that picks a background: the level whose
    /// background it is.
    /// </summary>
    public class WorkshopBackgroundMono : MonoBehaviour
    {
        public LevelManager.Levels LevelTid;
    }
}
