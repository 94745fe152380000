/*
 * Holds per-NPC movement and detection tuning plus chase and stamina state. Each speed getter
 * takes a base value and multiplies it by a character-controller factor when that mode is active
 * and the game is in play. It then multiplies by an additive speed modifier, which ResetEffects
 * restores to 1. A chase is armed with SetChaseTimer or SetChaseDistance, and ProcessChase is
 * called repeatedly to update and end it, with ChaseFinished and ChaseCussessfull reading the
 * outcome. Sprint and exhausted charges are clamped to 0..100.
 */
using UnityEngine;
using Assets.Scripts.Controllers.Game;

namespace Assets.Scripts.Npc
{
    public class NpcParamsData
    {
        public bool IsCharController = false;
        /// <summary>
        /// Numbering starts at 1, so No is 1 and SuperFastRun is 6; GetSpeedByTid returns 0 for No.
        /// </summary>
        public enum SpeedE
        {
            No = 1,
            Walk,
            Run,
            RunToPhone,
            Slow,
            SuperFastRun
        }

        /// <summary>
        /// Base radii that are scaled by _spotBodyKillerRadiusModifier; with the default modifier
        /// of 1 both getters give 75.
        /// </summary>
        private float SpotBodiesRadius = 75f;
        private float SpotKillerRadius = 75f;

        public int SearchUseObjectRadius = 15;

        /// <summary>
        /// Both modifiers are additive offsets from 1: AddSpeedModifierVal(0.5f) makes every speed
        /// 1.5 times its base, and a total of 0 makes speeds zero.
        /// </summary>
        private float _speedModifier = 1f;
        private float _spotBodyKillerRadiusModifier = 1f;

        private float _slowSpeed = 0.4f;
        private float _normalSpeed = 0.6f;
        private float _runSpeed = 1f;
        private float _runToPhoneSpeed = 1.2f;
        private float _sprintCharge = 100;
        /// <summary>
        /// Factor used by ConvertToCharController, so walk speed 0.6 becomes 39 when it applies.
        /// </summary>
        private float _charControllerMultiply = 65;

        private Vector2 _lastForceVec = new Vector2(1, 0);
        private SpeedE _currSpeedType = SpeedE.No;

        protected int ChaseTimerCounter = 0;
        protected int DanceWatchCount = 0;

        protected float DistanceToChaseTarget = 0;
        protected int StopChaseDistance = 0;

        protected bool IsChaseFinished = false;
        protected bool IsChaseSuccessful = false;
        protected bool IsTimerChase = false;
        protected bool IsDistanceChase = false;
        private bool _affectedOnCounter = false;

        private float _exhaustedCharge = 0;

        public NpcParamsData()
        {

        }

        /// <summary>
        /// Static so any NPC can be passed; a null NPC is ignored. On the third call the count
        /// reaches 3 and AggressiveToDance is set; later calls leave it set.
        /// </summary>
        public static void IncreaseDanceWatchCnt(NpcBase npc)
        {
            if (npc == null)
                return;

            npc.ParamsData.DanceWatchCount++;
            if (npc.ParamsData.DanceWatchCount >= 3)
            {
                npc.StatusData.AggressiveToDance = true;
            }
        }

        public void SetAffectedOnCounter(bool state)
        {
            _affectedOnCounter = state;
        }

        public bool GetAffectedOnCounter()
        {
            return _affectedOnCounter;
        }

        public float GetSprintCharge()
        {
            return _sprintCharge;
        }

        public float GetExhaustedCharge()
        {
            return _exhaustedCharge;
        }

        public float ChangeExhaustedCharge(float val)
        {
            _exhaustedCharge += val;
            // The exhausted charge starts at 0 and shares the 0..100 range.
            _exhaustedCharge = Mathf.Clamp(_exhaustedCharge, 0, 100);
            return _exhaustedCharge;
        }

        public float ChangeSprintCharge(float val)
        {
            _sprintCharge += val;
            // From the starting 100, ChangeSprintCharge(-30) returns 70, and a further +50 returns
            // 100, not 120.
            _sprintCharge = Mathf.Clamp(_sprintCharge, 0, 100);
            return _sprintCharge;
        }

        public int GetDanceWatchCnt()
        {
            return DanceWatchCount;
        }

        public Vector2 GetLastForce()
        {
            return _lastForceVec;
        }

        public void SetLastForce(Vector2 force)
        {
            // Only the direction is kept; Unity's normalized returns a zero vector for a zero
            // input, so that stays zero.
            _lastForceVec = force.normalized;
        }

        public void ResetEffects()
        {
            _speedModifier = 1f;
            _spotBodyKillerRadiusModifier = 1f;
        }

        /// <summary>
        /// A count of 0 or less disarms the timer condition; with 3, the third ProcessChase call
        /// brings the counter to 0 and finishes the chase.
        /// </summary>
        public void SetChaseTimer(int cnt)
        {
            IsChaseFinished = false;
            IsTimerChase = cnt > 0;
            ChaseTimerCounter = cnt;
        }

        /// <summary>
        /// IsChaseSuccessful is cleared here but not in SetChaseTimer.
        /// </summary>
        public void SetChaseDistance(int dist)
        {
            IsChaseFinished = false;
            IsChaseSuccessful = false;
            IsDistanceChase = dist > 0;
            StopChaseDistance = dist;
        }

        /// <summary>
        /// Expects a non-null npc. The timer is decremented and the distance refreshed before the
        /// end conditions are tested, so a chase can end on the same call that reaches its limit.
        /// IsChaseFinished is only set to true here and stays set until SetChaseTimer or
        /// SetChaseDistance re-arms the chase.
        /// </summary>
        public static void ProcessChase(NpcBase npc)
        {
            if (npc.ParamsData.ChaseTimerCounter > 0)
            {
                npc.ParamsData.ChaseTimerCounter--;
            }

            if (npc.GetDynamicTarget() != null)
            {
                // Positions are converted to Vector2, so only x and y count toward the distance.
                npc.ParamsData.DistanceToChaseTarget = Vector2
                    .Distance(npc.GetDynamicTarget().transform.position, npc.GetNpcCompsData().Clip.transform.position);
            }
            else
            {
                npc.ParamsData.DistanceToChaseTarget = 0;
            }

            if (npc.ParamsData.IsTimerChase && npc.ParamsData.ChaseTimerCounter <= 0)
            {
                npc.ParamsData.IsChaseFinished = true;
            }

            if (npc.ParamsData.IsDistanceChase && npc.ParamsData.DistanceToChaseTarget <= npc.ParamsData.StopChaseDistance)
            {
                npc.ParamsData.IsChaseFinished = true;
                npc.ParamsData.IsChaseSuccessful = true;
            }

            // Losing the dynamic target ends the chase in either mode.
            if (npc.GetDynamicTarget() == null)
            {
                npc.ParamsData.IsChaseFinished = true;
            }

            // With neither a timer nor a distance armed there is nothing to wait for, so the chase
            // counts as finished at once.
            if (!npc.ParamsData.IsDistanceChase && !npc.ParamsData.IsTimerChase)
            {
                npc.ParamsData.IsChaseFinished = true;
            }
        }

        public bool ChaseFinished()
        {
            return IsChaseFinished;
        }

        public bool ChaseCussessfull()
        {
            return IsChaseSuccessful;
        }

        public void AddSpeedModifierVal(float value)
        {
            _speedModifier += value;
        }

        public void AddBodyKillerRadiusVal(float value)
        {
            _spotBodyKillerRadiusModifier += value;
        }

        float ConvertToCharController(float value)
        {
            // The factor applies only when this NPC uses a character controller, the player can
            // control and the game is not won; otherwise base values pass through unchanged.
            if (IsCharController && GameController.Instance.PlayerCanControll && !GameController.Instance.IsWinGame)
            {
                return  value * _charControllerMultiply;
            }
            return value;
        }

        public float GetNormalSpeed()
        {
            return (ConvertToCharController(_normalSpeed) * _speedModifier);
        }

        public float GetSlowSpeed()
        {
            return (ConvertToCharController(_slowSpeed) * _speedModifier);
        }

        public float GetRunSpeed()
        {
            return (ConvertToCharController(_runSpeed) * _speedModifier);
        }

        public float GetRunToPhoneSpeed()
        {
            return (ConvertToCharController(_runToPhoneSpeed) * _speedModifier);
        }

        public float SetNormalSpeed(float value)
        {
            return _normalSpeed = value;
        }

        public float SetRunSpeed(float value)
        {
            return _runSpeed = value;
        }

        public float SetRunToPhoneSpeed(float value)
        {
            return _runToPhoneSpeed = value;
        }

        public float GetSpeedByTid(SpeedE speedType)
        {
            if (speedType == SpeedE.Run)
            {
                return GetRunSpeed();
            }
            if (speedType == SpeedE.RunToPhone)
            {
                return GetRunToPhoneSpeed();
            }
            if (speedType == SpeedE.Walk)
            {
                return GetNormalSpeed();
            }
            if (speedType == SpeedE.Slow)
            {
                return GetSlowSpeed();
            }
            if (speedType == SpeedE.SuperFastRun)
            {
                // 1.5 times the run-to-phone speed: 1.2 * 1.5 = 1.8 with modifier 1, or 1.2 * 65 *
                // 1.5 = 117 with the controller factor.
                return GetRunToPhoneSpeed() * 1.5f;
            }
            return 0;
        }

        public SpeedE GetCurrSpeedType()
        {
            return _currSpeedType;
        }

        public float GetSpotBodiesRadius()
        {
            return SpotBodiesRadius * _spotBodyKillerRadiusModifier;
        }

        public float GetSpotKillerRadius()
        {
            return SpotKillerRadius * _spotBodyKillerRadiusModifier;
        }

        public void AddBlindEffect()
        {
            
        }
    }
}
