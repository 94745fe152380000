/*
 * Stores the status flags, references and counters that describe one NPC's identity, condition and
 * awareness. Most state lives in private fields behind properties whose setters write only when
 * the value differs, and then set the public NeedUpdate flag. That lets a reader tell that
 * something changed, and this class never clears the flag. Some properties change their field
 * without raising NeedUpdate, and the public fields and lists can be written directly without
 * raising it either. Comparisons are exact, so assigning the current value does nothing.
 */
using System.Collections.Generic;
using Assets.Scripts.Weapons;

namespace Assets.Scripts.Npc
{
    public class NpcStatusData
    {
        /// <summary>
        /// No is explicitly 0, so a default-initialized GenderE is No, while the Gender field below
        /// starts as Male.
        /// </summary>
        public enum GenderE
        {
            No = 0,
            Male,
            Female,
            Creature
        }

        /// <summary>
        /// Numbered from 0 with Common. NpcInventory reads PlayerType so that a Hellsing NPC
        /// accepts only HellsingHolyWater.
        /// </summary>
        public enum PlayerTypeE
        {
            Common,
            Policeman,
            Ninja,
            Girl,
            Woodman,
            Hellsing
        }

        /// <summary>
        /// Change marker raised by the property setters below. It starts false and stays false
        /// through construction, because the constructor writes only the existing defaults.
        /// </summary>
        public bool NeedUpdate;
        /// <summary>
        /// Plain public fields: writing them bypasses any setter, so NeedUpdate is not raised for
        /// changes to these.
        /// </summary>
        public bool KilledWithAccident = false;
        public bool IsStatic = false;
        public bool IsCop = false;
        public bool IsSWAT = false;
        public bool IsDoctor = false;
        public bool IsMario = false;
        public bool IsSpecial = false;
        public bool IsStunable = true;
        public bool IsSwatTarget = false;
        public bool IsPlayer = false;
        public bool IsFlipped = false;
        public bool IsMerchant = false;
        public bool IsBodyguard = false;

        /// <summary>
        /// Set by NpcParamsData.IncreaseDanceWatchCnt once that NPC's dance watch count reaches 3.
        /// </summary>
        public bool AggressiveToDance = false;
        public bool CanReactToDance = true;
        public bool IsImmuneToDamage = false;

        /// <summary>
        /// _suspVal and _massacreTimeVal start at 0 and are exposed through SuspVal and
        /// MassacreTimeVal.
        /// </summary>
        private int _suspVal = 0;
        private float _massacreTimeVal = 0;
        private bool _isExhausted = false;
        private bool _isMassacreMode = false;
        private bool _isBusyWithTask = false;
        private bool _canModifySusp = true;
        private bool _showSuspSign = false;
        private bool _isKillable = true;
        private bool _isDead = false;
        /// <summary>
        /// Fields here without an initializer, such as _isCovered, _isArrested and
        /// _isReportedToCops, start false by C# default.
        /// </summary>
        private bool _isCovered;
        private bool _underInvestigation;
        private bool _isAlerted = false;
        private bool _isArrested;
        private bool _isCallingCops;
        private bool _canSearchBodies = false;
        private bool _isStuned = false;
        private bool _isStunedVampire = false;
        private bool _isReportedToCops;
        private bool _isWitnessSign;
        private bool _isDrunkSleep;
        /// <summary>
        /// _carriedBody and _isCarried hold NPC references rather than flags; _isCarried backs
        /// CarryingNpc.
        /// </summary>
        private NpcBase _carriedBody = null;
        private bool _underSurveillance = false;
        private bool _isTarget = false;
        private NpcBase _isCarried = null;
        private bool _playerInRange = false;
        private bool _showPickSign;

        /// <summary>
        /// Public mutable collections; adding or removing entries does not raise NeedUpdate.
        /// </summary>
        public List<NpcBase> SpotedBodyList = new List<NpcBase>();
        public List<Weapon.WeaponTypeE> WeaponImmuneList = new List<Weapon.WeaponTypeE>();
        public List<int> SpotedBloodInstancesList = new List<int>();
        public NpcBase SpotedKiller = null;

        /// <summary>
        /// Plain field defaulting to Normal; reassigning it raises no change flag.
        /// </summary>
        public NpcAiController.NpcAiTypeE NpcAiType = NpcAiController.NpcAiTypeE.Normal;

        private bool _isHandcuffs;
        private float _speedMultiplier = 1f;

        /// <summary>
        /// The two stun timers start at 0 and are plain ints behind properties that never raise
        /// NeedUpdate.
        /// </summary>
        private int _stunTimer = 0;
        private int _stunVampireTimer = 0;
        private bool _isCreature = false;
        private bool _inLove = false;
        private bool _isPoisoned = false;
        private bool _isSpecialDead = false;
        private bool _canUseTraps = true;
        private bool _canCarryBodyUndetected = false;
        private bool _invisible = false;
        private int _stayInvisible = 0;
        private bool _canCarryBody = true;
        private bool _isPanic = false;
        private bool _isSprinting;
        private bool _isBlinded = false;
        private bool _nearWall = false;
        private bool _isDrowing = false;
        private bool _isZombie = false;
        private bool _isUndead = false;
        private bool _isHibernated = false;
        private bool _isDisintigratable = false;
        private bool _isAttack = false;
        private bool _agressiveVampire = false;

        /// <summary>
        /// _isVampire and _canAwake start true, unlike most other flags here.
        /// </summary>
        private bool _isVampire = true;
        private bool _canAwake = true;

        /// <summary>
        /// Defaults to Policeman rather than Common, so the Hellsing item rule in NpcInventory
        /// applies only after PlayerType is explicitly set to Hellsing.
        /// </summary>
        public PlayerTypeE PlayerType = PlayerTypeE.Policeman;
        public GenderE Gender = GenderE.Male;

        /// <summary>
        /// Each NpcStatusData builds its own list instance, so editing one NPC's list does not
        /// affect another's.
        /// </summary>
        public List<string> FemaleList = new List<string>()
        {
            "Chik",
            "Drummer",
            "Nude",
            "Pamela"
        };

        public List<string> Creature = new List<string>()
        {
            "Bear",
            "Cock",
            "Hen"
        };

        /// <summary>
        /// Every assignment repeats the field's initial value, e.g. IsKillable true over true and
        /// SpeedMultiplier 1f over 1f. Each setter therefore sees no change and NeedUpdate stays
        /// false after construction.
        /// </summary>
        public NpcStatusData()
        {
            IsKillable = true;
            SpeedMultiplier = 1f;
            CanUseTraps = true;
            CanCarryBody = true;
            IsVampire = true;
            CanAwake = true;
        }

        /// <summary>
        /// Raises NeedUpdate on change, unlike IsVampire and IsStunedVampire.
        /// </summary>
        public bool AgressiveVampire
        {
            get { return _agressiveVampire; }
            set
            {
                if (_agressiveVampire != value)
                {
                    _agressiveVampire = value;
                    NeedUpdate = true;
                }
            }
        }

        /// <summary>
        /// IsUndead, CanAwake, IsStunedVampire, IsVampire and IsHibernated skip redundant writes
        /// but raise no NeedUpdate, so that flag does not reflect changes to them.
        /// </summary>
        public bool IsUndead
        {
            get { return _isUndead; }
            set
            {
                if (_isUndead != value)
                {
                    _isUndead = value;
                }
            }
        }

        public bool CanAwake
        {
            get { return _canAwake; }
            set
            {
                if (_canAwake != value)
                {
                    _canAwake = value;
                }
            }
        }

        public bool IsStunedVampire
        {
            get { return _isStunedVampire; }
            set
            {
                if (_isStunedVampire != value)
                {
                    _isStunedVampire = value;
                }
            }
        }

        public bool IsVampire
        {
            get { return _isVampire; }
            set
            {
                if (_isVampire != value)
                {
                    _isVampire = value;
                }
            }
        }

        /// <summary>
        /// IsZombie raises NeedUpdate, while IsUndead does not.
        /// </summary>
        public bool IsZombie
        {
            get { return _isZombie; }
            set
            {
                if (_isZombie != value)
                {
                    _isZombie = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsHibernated
        {
            get { return _isHibernated; }
            set
            {
                if (_isHibernated != value)
                {
                    _isHibernated = value;
                }
            }
        }

        /// <summary>
        /// Like the other flag properties that raise NeedUpdate, only a real false-to-true or
        /// true-to-false change sets it; writing true over true leaves it alone.
        /// </summary>
        public bool IsExhausted
        {
            get { return _isExhausted; }
            set
            {
                if (_isExhausted != value)
                {
                    _isExhausted = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsMassacreMode
        {
            get { return _isMassacreMode; }
            set
            {
                if (_isMassacreMode != value)
                {
                    _isMassacreMode = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsDisintigratable
        {
            get { return _isDisintigratable; }
            set
            {
                if (_isDisintigratable != value)
                {
                    _isDisintigratable = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsSprinting
        {
            get { return _isSprinting; }
            set
            {
                if (_isSprinting != value)
                {
                    _isSprinting = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool CanModifySusp
        {
            get { return _canModifySusp; }
            set { 
                if (_canModifySusp != value)
                {
                    _canModifySusp = value;
                    NeedUpdate = true;
                }
            }
        }

        /// <summary>
        /// Compared with exact float equality: writing 1f over 1f does nothing, while 1.0001f
        /// counts as a change and sets NeedUpdate.
        /// </summary>
        public float SpeedMultiplier
        {
            get { return _speedMultiplier; }
            set { 
                if (_speedMultiplier != value)
                {
                    _speedMultiplier = value;
                    NeedUpdate = true;
                }
            }
        }

        /// <summary>
        /// StunTimer and StunVampireTimer change without raising NeedUpdate, so counting them down
        /// does not by itself mark the status as changed.
        /// </summary>
        public int StunTimer
        {
            get { return _stunTimer; }
            set
            {
                if (_stunTimer != value)
                {
                    _stunTimer = value;
                }
            }
        }

        public int StunVampireTimer
        {
            get { return _stunVampireTimer; }
            set
            {
                if (_stunVampireTimer != value)
                {
                    _stunVampireTimer = value;
                }
            }
        }

        public bool IsDrunkSleep
        {
            get { return _isDrunkSleep; }
            set
            {
                if (_isDrunkSleep != value)
                {
                    _isDrunkSleep = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsPanic
        {
            get { return _isPanic; }
            set
            {
                if (_isPanic != value)
                {
                    _isPanic = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsBlinded
        {
            get { return _isBlinded; }
            set
            {
                if (_isBlinded != value)
                {
                    _isBlinded = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool NearWall
        {
            get { return _nearWall; }
            set
            {
                if (_nearWall != value)
                {
                    _nearWall = value;
                    NeedUpdate = true;
                }
            }
        }

        /// <summary>
        /// Each distinct float written counts as a change, so a value that moves on every write
        /// raises NeedUpdate every time.
        /// </summary>
        public float MassacreTimeVal
        {
            get { return _massacreTimeVal; }
            set
            {
                if (_massacreTimeVal != value)
                {
                    _massacreTimeVal = value;
                    NeedUpdate = true;
                }
            }
        }

        /// <summary>
        /// Setting SuspVal to 10 when it is already 10 does nothing; setting it to 11 stores 11 and
        /// raises NeedUpdate.
        /// </summary>
        public int SuspVal
        {
            get { return _suspVal; }
            set
            {
                if (_suspVal != value)
                {
                    _suspVal = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsHandcuffs
        {
            get { return _isHandcuffs; }
            set
            {
                if (_isHandcuffs != value)
                {
                    _isHandcuffs = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsBusyWithTask
        {
            get { return _isBusyWithTask; }
            set
            {
                if (_isBusyWithTask != value)
                {
                    _isBusyWithTask = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool ShowSuspSign
        {
            get { return _showSuspSign; }
            set
            {
                if (_showSuspSign != value)
                {
                    _showSuspSign = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool ShowPickSign
        {
            get { return _showPickSign; }
            set
            {
                if (_showPickSign != value)
                {
                    _showPickSign = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool PlayerInRange
        {
            get { return _playerInRange; }
            set
            {
                if (_playerInRange != value)
                {
                    _playerInRange = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsKillable
        {
            get { return _isKillable; }
            set
            {
                if (_isKillable != value)
                {
                    _isKillable = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsDead
        {
            get { return _isDead; }
            set
            {
                if (_isDead != value)
                {
                    _isDead = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsCovered
        {
            get { return _isCovered; }
            set
            {
                if (_isCovered != value)
                {
                    _isCovered = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsAlerted
        {
            get { return _isAlerted; }
            set
            {
                if (_isAlerted != value)
                {
                    _isAlerted = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool UnderInvestigation
        {
            get { return _underInvestigation; }
            set
            {
                if (_underInvestigation != value)
                {
                    _underInvestigation = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsArrested
        {
            get { return _isArrested; }
            set
            {
                if (_isArrested != value)
                {
                    _isArrested = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsCallingCops
        {
            get { return _isCallingCops; }
            set
            {
                if (_isCallingCops != value)
                {
                    _isCallingCops = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool CanSearchBodies
        {
            get { return _canSearchBodies; }
            set
            {
                if (_canSearchBodies != value)
                {
                    _canSearchBodies = value;
                    NeedUpdate = true;
                }
            }
        }

        /// <summary>
        /// IsStuned raises NeedUpdate while StunTimer does not, so toggling the flag is signalled
        /// but changes to the timer are not.
        /// </summary>
        public bool IsStuned
        {
            get { return _isStuned; }
            set { 
                if (_isStuned != value)
                {
                    _isStuned = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsReportedToCops
        {
            get { return _isReportedToCops; }
            set
            {
                if (_isReportedToCops != value)
                {
                    _isReportedToCops = value;
                    NeedUpdate = true;
                }
            }
        }

        /// <summary>
        /// Backed by _isCarried. The change test uses the != operator on NpcBase, so assigning the
        /// same NPC again leaves NeedUpdate alone, while switching to another NPC or to null raises
        /// it.
        /// </summary>
        public NpcBase CarryingNpc
        {
            get { return _isCarried; }
            set
            {
                if (_isCarried != value)
                {
                    _isCarried = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsTarget
        {
            get { return _isTarget; }
            set
            {
                if (_isTarget != value)
                {
                    _isTarget = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsWitnessSign
        {
            get { return _isWitnessSign; }
            set
            {
                if (_isWitnessSign != value)
                {
                    _isWitnessSign = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool UnderSurveillance
        {
            get { return _underSurveillance; }
            set
            {
                if (_underSurveillance != value)
                {
                    _underSurveillance = value;
                    NeedUpdate = true;
                }
            }
        }

        /// <summary>
        /// Same change rule as CarryingNpc, but backed by the separate _carriedBody field.
        /// </summary>
        public NpcBase CarriedBody
        {
            get { return _carriedBody; }
            set
            {
                if (_carriedBody != value)
                {
                    _carriedBody = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsCreature
        {
            get { return _isCreature; }
            set
            {
                if (_isCreature != value)
                {
                    _isCreature = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool InLove
        {
            get { return _inLove; }
            set
            {
                if (_inLove != value)
                {
                    _inLove = value;
                    NeedUpdate = true;
                }
            }
        }

        /// <summary>
        /// Backed by _isAttack; raises NeedUpdate on change.
        /// </summary>
        public bool InAttack
        {
            get { return _isAttack; }
            set
            {
                if (_isAttack != value)
                {
                    _isAttack = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsDrowing
        {
            get { return _isDrowing; }
            set
            {
                if (_isDrowing != value)
                {
                    _isDrowing = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsPoisoned
        {
            get { return _isPoisoned; }
            set
            {
                if (_isPoisoned != value)
                {
                    _isPoisoned = value;
                    NeedUpdate = true;
                }
            }
        }

        public bool IsSpecialDead
        {
            get { return _isSpecialDead; }
            set
            {
                if (_isSpecialDead != value)
                {
                    _isSpecialDead = value;
                    NeedUpdate = true;
                }
            }
        }

        /// <summary>
        /// CanUseTraps, CanCarryBodyUndetected, Invisible and CanCarryBody change without raising
        /// NeedUpdate.
        /// </summary>
        public bool CanUseTraps
        {
            get { return _canUseTraps; }
            set
            {
                if (_canUseTraps != value)
                {
                    _canUseTraps = value;
                }
            }
        }

        public bool CanCarryBodyUndetected
        {
            get { return _canCarryBodyUndetected; }
            set
            {
                if (_canCarryBodyUndetected != value)
                {
                    _canCarryBodyUndetected = value;
                }
            }
        }

        public bool Invisible
        {
            get { return _invisible; }
            set
            {
                if (_invisible != value)
                {
                    _invisible = value;
                }
            }
        }

        public bool CanCarryBody
        {
            get { return _canCarryBody; }
            set
            {
                if (_canCarryBody != value)
                {
                    _canCarryBody = value;
                }
            }
        }
    }
}
