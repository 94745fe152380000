/*
 * Moves cutscene objects with HOTween between their current position and named points collected
 * from the cut's "MovePoints" child. The object is looked up by name in the image, emitter and
 * animation controllers, so those must be initialized before MoveObject. The static IsMoved flag
 * is cleared at the start of each move and set when the tween completes, and callers poll it.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using System.Linq;
using Holoville.HOTween;

namespace Assets.Scripts.Cutscene.Controllers
{
    public class CutsceneMovementController : MonoBehaviour
    {
        public enum ObjectMoveDirection
        {
            To,
            From,
        }

        public static Dictionary<string, GameObject> MovePoints { get; private set; }
        public static bool IsMoved;

        static GameObject _scene = null;

        public static void Init(GameObject cut)
        {
            _scene = GOManager.GetChildByName(cut, "MovePoints");
            MovePoints = new Dictionary<string, GameObject>();
            var points = GOManager.GetAllChilds(_scene);
            // Where is evaluated lazily while Add runs, so a repeated name is already in the
            // dictionary when it comes up again, and only the earlier point with that name is
            // kept.
            foreach(GameObject child in points.Where(child => !MovePoints.ContainsKey(child.name)))
                MovePoints.Add(child.name, child);
        }
        public static void MoveObject(string objName, 
                               string nodeName,
                               ObjectMoveDirection direction,
                               float duration,
                               float delay,
                               EaseType ease,
                               int loops = 1,
                               LoopType loopType = LoopType.Restart)
        {
            // If the object or the point name is not found, the method returns with IsMoved still
            // false, so a caller polling it keeps waiting; a point entry that is null completes at
            // once instead.
            IsMoved = false;
            GameObject movementObj = GetMovementObject(objName);
            if (movementObj == null)
            {
                Debug.Log("<color=red>MoveObject not found: </color>" + objName);
                return;
            }
            if (!MovePoints.ContainsKey(nodeName))
            {
                Debug.Log("<color=red>MovePoints not found: </color>" + nodeName);
                return;
            }
            if (MovePoints[nodeName] == null)
            {
                MovementComplete();
                return;
            }
            Vector3 movePoint = MovePoints[nodeName].transform.position;
            switch (direction)
            {
                // To tweens the position to the point; From places the object at the point and
                // tweens it back to where it was. The false argument makes the position absolute,
                // not relative, and loops and loopType go to HOTween unchanged.
                case ObjectMoveDirection.To:
                    HOTween.To(movementObj.transform, duration, 
                        new TweenParms().Prop("position", movePoint, false)
                                        .Delay(delay)
                                        .Ease(ease)
                                        .Loops(loops, loopType)
                                        .OnComplete(MovementComplete));
                    break;
                case ObjectMoveDirection.From:
                    HOTween.From(movementObj.transform, duration,
                        new TweenParms().Prop("position", movePoint, false)
                                        .Delay(delay)
                                        .Ease(ease)
                                        .Loops(loops, loopType)
                                        .OnComplete(MovementComplete));
                 break;
            }
            // With loops set to 0, IsMoved is set right away instead of waiting for OnComplete.
            if (loops == 0)
                MovementComplete();
        }

        /// <summary>
        /// Images are checked before emitters and animations, so a name shared by an image and an
        /// emitter moves the image.
        /// </summary>
        static GameObject GetMovementObject(string objName)
        {
            if (CutsceneImageController.Images.ContainsKey(objName))
                return CutsceneImageController.Images[objName];

            if (CutsceneEffectController.Emmiters.ContainsKey(objName))
                return CutsceneEffectController.Emmiters[objName].gameObject;

            if(CutsceneAnimController.Animations.ContainsKey(objName))
               return CutsceneAnimController.Animations[objName].gameObject;

            return null;
        }

        private static void MovementComplete()
        {
            IsMoved = true;
        }

        /// <summary>
        /// Only MovePoints is cleared; tweens already running are not stopped here.
        /// </summary>
        internal static void Destruct()
        {
            IsMoved = false;
            MovePoints.Clear();
        }
    }
}
