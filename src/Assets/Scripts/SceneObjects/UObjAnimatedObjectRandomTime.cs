/*
 * Replays the Normal child's animation at random intervals. Init deactivates the object, finds the
 * animator and reads UObjAdditionalParams from the clip. Only when that component exists does Init
 * schedule the first PlayAnim. PlayAnim starts the animation if it is idle, draws a new delay and
 * schedules itself again, so the loop runs for as long as the timer keeps firing.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Weapons;
using UnityEngine;


namespace Assets.Scripts.SceneObjects
{
    public class UObjAnimatedObjectRandomTime : UObjectBase
    {
        /// <summary>
        /// The delay most recently drawn by GenerateRandomRange, passed straight to AddTimer.
        /// </summary>
        private int _rand = 0;
        tk2dSpriteAnimator _anim;
        private UObjAdditionalParams additionalParams;
        
        public UObjAnimatedObjectRandomTime()
        {

        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            
            Deactivate();

            _anim = GOManager.GetChildByName(base.gameObject, "Normal").GetComponent<tk2dSpriteAnimator>();
            additionalParams = Clip.GetComponent<UObjAdditionalParams>();

            // Without the parameters no timer is added, and the animation never plays on its own.
            if(additionalParams != null)
            {
                GenerateRandomRange();
                AddTimer(_rand, PlayAnim);
            }

            SetLocked(true);
        }

        private void GenerateRandomRange()
        {
            // The delay is drawn as a float and rounded. For a range of (100, 300), a draw of
            // 187.4 gives 187.
            _rand = Mathf.RoundToInt(Random.Range(additionalParams.AnimTimePlayRandomRange.x, additionalParams.AnimTimePlayRandomRange.y));
        }

        private void PlayAnim()
        {
            // This check avoids restarting a clip that is still playing from the previous cycle.
            if (!_anim.Playing)
            {
                _anim.Play();
            }

            GenerateRandomRange();
            AddTimer(_rand, PlayAnim);
        }

        void OnDestroy()
        {
            Destruct();
        }        
    }
}
