/*
 * A component set in the editor that holds per-object tuning values. UObjAnimatedObjectRandomTime
 * reads AnimTimePlayRandomRange from it.
 */
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjAdditionalParams : MonoBehaviour
    {
        public int weaponRadius;
        public int DelayWeapon;
        /// <summary>
        /// x is the minimum delay and y the maximum. The default (0, 0) gives a delay of zero.
        /// </summary>
        public Vector2 AnimTimePlayRandomRange = new Vector2(0, 0);
        public string statusBarText = string.Empty;
        public string weaponSound = string.Empty;
        public string useActiveSound = string.Empty;
    }
}
