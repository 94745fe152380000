/*
 * One status effect that one NPC carries. The constructor picks the effect's behaviour from its
 * type id: the action to play, a duration, a delay, and whether it is continuous or plays only
 * once. StatusEffectController calls ProcessEffect once per pass. The effect waits out its delay,
 * plays, and counts toward its duration, then sets IsPlayed. The controller removes the effect
 * when IsPlayed is true and Continuous is false. The actions change the NPC's params and status
 * data directly, and several of them call StatusEffectController to add other effects or to end
 * themselves.
 */
using System;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
    public class StatusEffectData
    {
        public enum EffectTargetE
        {
            No,
            Player,
            All,
            AllExceptPlayer,
            Self
        }

        public enum EffectTidE
        {
            No,
            SneakersSpeed,
            AvoidArrest,
            Overweighten,
            MaxSuspicious,
            MeleeWeaponsImmune,
            Blind,
            ContantSpeedUp,
            NinjaDecreaseSpotKillerBodyRadius,

            ContantSpeedDown,
            CopPlayerHandCuffs,
            SprintRun,
            SprintRecover,
            SprintSlowRecover,
            Drown,
            WallInvisibilityDELETEME,
            FireImmune,
            AcidTrapSmokeImmune,
            Invisible,
            Poisoned,
            PoisionKill,
            WakeUpUndead,
            Exhausted,
            MassacreMode,
            SawTouch,
            Alerted,
            Stun,
            StunedVampire,
            InvisibleHellsing
        }

        /// <summary>
        /// Set once the duration count is reached; together with Continuous it decides when the
        /// controller removes the effect.
        /// </summary>
        public bool IsPlayed;
        /// <summary>
        /// Continuous effects are never removed by the end-of-pass cleanup; they end only through
        /// RemoveByTid or RemoveInTurn.
        /// </summary>
        public bool Continuous;
        /// <summary>
        /// Limits PlayEffect to the first pass after the delay; later passes still count toward the
        /// duration.
        /// </summary>
        public bool OneTimeEffect;

        private NpcBase _npc;
        private int _duration;
        private int _durationCount;
        private int _delay;
        private int _delayCount;
        private int _effectPlayCnt;
        private int _chance = 100;
        private StatusEffectData _endEffect;
        private EffectTargetE _effectTarget;
        private Action _onPlay;

        /// <summary>
        /// The controller matches and removes effects by this value.
        /// </summary>
        public EffectTidE _effectTid;

        public StatusEffectData(NpcBase npc, EffectTidE tid) 
        {
            _npc = npc;
            _effectTid = tid;

            ConstructEffectByTid();
        }

        /// <summary>
        /// Restarts the duration count, so a timed effect such as Invisible (45 plays) runs its
        /// full length again.
        /// </summary>
        public void RefreshDuration()
        {
            _durationCount = 0;
        }

        /// <summary>
        /// With _delay 3 (SawTouch), calls 1 to 3 only increase _delayCount and return, and call 4
        /// resets it and plays, so the effect plays every fourth call. _duration defaults to 0, so
        /// an effect with no duration sets IsPlayed after its first play; a non-continuous one is
        /// then removed after playing once.
        /// </summary>
        public void ProcessEffect()
        {
            if (_delayCount < _delay)
            {
                _delayCount++;
                return;
            }

            _delayCount = 0;

            if (!OneTimeEffect || _effectPlayCnt < 1)
            {
                _effectPlayCnt++;
                PlayEffect();
            }

            _durationCount++;
            if (_durationCount >= _duration)
            {
                IsPlayed = true;
            }
        }

        private void PlayEffect()
        {
            if (_onPlay != null)
            {
                _onPlay();
            }
        }

        /// <summary>
        /// For No or a null NPC, nothing is set: _onPlay stays null, so PlayEffect does nothing and
        /// the effect finishes on its first play.
        /// </summary>
        private void ConstructEffectByTid()
        {
            if (_effectTid == EffectTidE.No || _npc == null)
            { 
                return;
            }

            switch (_effectTid)
            {
                case EffectTidE.SneakersSpeed:
                    _onPlay = SneakersSpeedAction;
                    _duration = 900;
                    break;
                case EffectTidE.Overweighten:
                    Continuous = true;
                    _onPlay = OverweightenAction;
                    break;
                case EffectTidE.MaxSuspicious:
                    Continuous = true;
                    _onPlay = MaxSuspiciousAction;
                    break;
                case EffectTidE.MeleeWeaponsImmune:
                    Continuous = true;
                    OneTimeEffect = true;
                    _onPlay = MeleeImmuneAction;
                    break;
                case EffectTidE.FireImmune:
                    Continuous = true;
                    OneTimeEffect = true;
                    _onPlay = FireImmuneAction;
                    break;
                case EffectTidE.AcidTrapSmokeImmune:
                    Continuous = true;
                    OneTimeEffect = true;
                    _onPlay = AcidTrapSmokeImmuneAction;
                    break;
                case EffectTidE.ContantSpeedUp:
                    Continuous = true;
                    _onPlay = NinjaSpeedAction;
                    break;
                case EffectTidE.SawTouch:
                    Continuous = true;
                    _delay = 3;
                    _onPlay = SawTouchAction;
                    break;
                case EffectTidE.MassacreMode:
                    Continuous = true;
                    _onPlay = MassacreModeAction;
                    break;
                case EffectTidE.Stun:
                    Continuous = true;
                    _onPlay = ProcessStun;
                    break;
                case EffectTidE.ContantSpeedDown:
                    Continuous = true;
                    _onPlay = WoodmanSpeedAction;
                    break;
                case EffectTidE.Poisoned:
                    // The flag is set when the effect is built, not when it plays. Unity's integer
                    // Random.Range excludes the upper bound, so the delay is 600 to 1499 passes.
                    _npc.StatusData.IsPoisoned = true;
                    _delay = UnityEngine.Random.Range(600, 1500);
                    _onPlay = PoisonedAction;
                    break;
                case EffectTidE.StunedVampire:
                    Continuous = true;
                    _onPlay = PoisonedAction;
                    break;
                case EffectTidE.PoisionKill:
                    _delay = UnityEngine.Random.Range(300, 600);
                    _onPlay = PoisonKillAction;
                    break;
                case EffectTidE.Blind:
                    _duration = 90;
                    _onPlay = BlindAction;
                    break;
                case EffectTidE.Exhausted:
                    Continuous = true;
                    _onPlay = ExhaustedAction;
                    break;
                case EffectTidE.Invisible:
                    _onPlay = MakeInvisible;
                    _duration = 45;
                    break;
                case EffectTidE.InvisibleHellsing:
                    _onPlay = MakeInvisible;
                    _duration = 7;
                    break;
                case EffectTidE.Alerted:
                    _onPlay = MakeAlerted;
                    _duration = 105;
                    break;
                case EffectTidE.AvoidArrest:
                    _onPlay = AvoidArrest;
                    break;
                case EffectTidE.CopPlayerHandCuffs:
                    _onPlay = CopPlayerHandCuffs;
                    break;
                case EffectTidE.SprintRun:
                    _onPlay = SprintRun;
                    break;
                case EffectTidE.SprintRecover:
                    _onPlay = SprintRecover;
                    break;
                case EffectTidE.SprintSlowRecover:
                    _onPlay = SprintSlowRecover;
                    break;
                case EffectTidE.Drown:
                    _onPlay = DrownNpcInWater;
                    _delay = 600;
                    break;
                case EffectTidE.WakeUpUndead:
                    _onPlay = WakeUpUndead;
                    break;
            }
        }

        /// <summary>
        /// Runs only while charge is above 0. Hellsing gains 0.35 speed for 0.25 charge per play,
        /// and other types gain 0.45 for 1.
        /// </summary>
        private void SprintRun()
        {
            if (_npc.ParamsData.GetSprintCharge() > 0)
            {
                if (_npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Hellsing)
                {
                    _npc.ParamsData.AddSpeedModifierVal(0.35f);
                    _npc.ParamsData.ChangeSprintCharge(-0.25f);
                }
                else //non hs
                {
                    _npc.ParamsData.AddSpeedModifierVal(0.45f);
                    _npc.ParamsData.ChangeSprintCharge(-1);
                }
            }
        }

        private void SprintRecover()
        {
            if (_npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Hellsing)
            {
                _npc.ParamsData.ChangeSprintCharge(0.25f);
            }
            else //non hs
            {
                _npc.ParamsData.ChangeSprintCharge(1);
            }
        }

        /// <summary>
        /// The stun timer pauses while a Hellhound-type NPC is carrying this one. When the timer
        /// runs out, the Stun entry is removed (AffectStatuses has no Stun case) and the NPC wakes.
        /// </summary>
        private void ProcessStun()
        {
            if (_npc.StatusData.CarryingNpc != null && 
                _npc.StatusData.CarryingNpc.StatusData.NpcAiType == NpcAiController.NpcAiTypeE.Hellhound)
            {
                return;
            }
            _npc.StatusData.StunTimer--;
            if (_npc.StatusData.StunTimer <= 0)
            {
                StatusEffectController.RemoveByTid(_npc, EffectTidE.Stun);
                _npc.WakeNpc();
                Debug.Log("Wake");
            }
        }

        /// <summary>
        /// Plays once after the random delay and then finishes. AddUnique queues PoisionKill, so a
        /// second poisoning does not queue another kill while one is pending.
        /// </summary>
        private void PoisonedAction()
        {
            if (_npc != null && _npc.BaseAiComp != null)
            {
                if (NpcStatusDataController.CompareToStatus(_npc, NpcStatusDataController.StatusE.CanPointToKiller))
                {
                    BehaviourController.LoadAndRunTree(_npc.BaseAiComp, BehaviourController.TreeBehE.PoisonDemag);
                }

                StatusEffectController.AddUnique(_npc, EffectTidE.PoisionKill);
            }
        }

        private void ProcessVampireStun()
        {
            _npc.StatusData.StunTimer--;
            if (_npc.StatusData.StunTimer <= 0)
            {
                StatusEffectController.RemoveByTid(_npc, EffectTidE.Stun);
                _npc.WakeNpc();
                Debug.Log("Wake");
            }
        }

        /// <summary>
        /// The kill happens only if the NPC still passes the CanBePoisioned check after the 300 to
        /// 599 pass delay.
        /// </summary>
        private void PoisonKillAction()
        {
            if (NpcStatusDataController.CompareToStatus(_npc, NpcStatusDataController.StatusE.CanBePoisioned))
            {
                AchievementController.Instance.ProcessAchievement(SteamStatsAndAchievements.EClientGameState.Poison);
                _npc.StatusData.IsPoisoned = false;
                NpcController.KillNpc(_npc);
            }
        }

        private void SprintSlowRecover() //additional effect, turns on after standart one
        {
            _npc.ParamsData.ChangeSprintCharge(0.1f);
        }

        private void SneakersSpeedAction()
        {
            _npc.ParamsData.AddSpeedModifierVal(0.5f);
        }

        private void NinjaSpeedAction()
        {
            _npc.ParamsData.AddSpeedModifierVal(0.1f);
        }

        /// <summary>
        /// The first play sets the timer to 100, and each play takes away 0.7, so 100 − 0.7n
        /// reaches 0 or below on play 143. RemoveByTid then adds Exhausted and removes SawTouch.
        /// </summary>
        private void MassacreModeAction()
        {
            if (!_npc.StatusData.IsMassacreMode)
            {
                _npc.StatusData.IsMassacreMode = true;
                _npc.StatusData.MassacreTimeVal = 100;
            }

            _npc.ParamsData.AddSpeedModifierVal(0.75f);
            _npc.StatusData.MassacreTimeVal -= 0.7f;
            if (_npc.StatusData.MassacreTimeVal <= 0)
            {
                _npc.StatusData.MassacreTimeVal = 0;
                StatusEffectController.RemoveByTid(_npc, StatusEffectData.EffectTidE.MassacreMode);
            }
        }

        private void WoodmanSpeedAction()
        {
            _npc.ParamsData.AddSpeedModifierVal(-0.25f);
        }

        /// <summary>
        /// Applied on every play because the effect is continuous; Girl is slowed twice as much as
        /// other types.
        /// </summary>
        private void OverweightenAction()
        {
            if (_npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Girl)
            {
                _npc.ParamsData.AddSpeedModifierVal(-0.4f);
            }
            else
            {
                _npc.ParamsData.AddSpeedModifierVal(-0.2f);
            }
        }

        /// <summary>
        /// Added once because of OneTimeEffect; AffectStatuses removes these three types when the
        /// effect ends.
        /// </summary>
        private void MeleeImmuneAction()
        {
            _npc.StatusData.WeaponImmuneList.Add(Weapon.WeaponTypeE.Knife);
            _npc.StatusData.WeaponImmuneList.Add(Weapon.WeaponTypeE.Sword);
            _npc.StatusData.WeaponImmuneList.Add(Weapon.WeaponTypeE.Saw);
        }

        /// <summary>
        /// AffectStatuses has no case for FireImmune or AcidTrapSmokeImmune, so removing these
        /// effects leaves their entries in WeaponImmuneList.
        /// </summary>
        private void FireImmuneAction()
        {
            _npc.StatusData.WeaponImmuneList.Add(Weapon.WeaponTypeE.FireInRooms);
        }

        private void AcidTrapSmokeImmuneAction()
        {
            _npc.StatusData.WeaponImmuneList.Add(Weapon.WeaponTypeE.AcidSmoke);
        }

        /// <summary>
        /// With _delay 3, damage is dealt every fourth pass at the NPC's ray-cast position with its
        /// current weapon.
        /// </summary>
        private void SawTouchAction()
        {
            DamageController.PlayDamageInPosition(_npc.GetReyCastPosition(), _npc.CurrWeapon, null);
        }

        private void MaxSuspiciousAction()
        {
            _npc.StatusData.ShowSuspSign = true;
        }

        /// <summary>
        /// Acts on the global cop and player, not on _npc. It clears the pending arrest, returns
        /// the cop to default behaviour, changes the player's clothes animation and removes the
        /// handcuffs.
        /// </summary>
        private void AvoidArrest()
        {
            GameController.Instance.PoliceArrestNpc = null;
            if (NpcController.GetCop() != null)
            {
                NpcController.GetCop().BaseAiComp.LaunchDefaultBeh();
            }
            if (NpcController.GetPlayer().GetNpcBaseAlternativeAnimation() != null)
            {
                NpcController.GetPlayer().GetNpcBaseAlternativeAnimation()
                    .SwitchAnimationToType(Assets.Scripts.Npc.AlternativeAnimation.AnimationTypeE.NewClothes);
            }
            NpcController.GetPlayer().StatusData.IsHandcuffs = false;
        }

        /// <summary>
        /// Retargets the cop to the first visible NPC within radius 10 of the player that can be
        /// found as the killer, if there is one.
        /// </summary>
        private void CopPlayerHandCuffs()
        {
            if (GameController.Instance.PoliceArrestNpc == NpcController.GetPlayer())
            {
                NpcController.GetPlayer().GetDialogController().ShowDialogTextAndRemoveOnTimer(Lang.Transl("I need to get rid of the cops first"), 50);
            }

            var killersNear = NpcController.GetNearbyNpcList(NpcController.GetPlayer(), 10,
                NpcStatusDataController.StatusE.CanBeFoundAsKiller,
                ignoreSelf: true, onlyVisible: true);
            if (killersNear.Count > 0)
            {
                NpcController.Instance.ChangeCopCurrTarget(killersNear[0]);
            }
        }

        /// <summary>
        /// Runs on each of the 90 plays, so the body killer radius value takes −1 each time;
        /// IsBlinded is cleared when the effect is removed.
        /// </summary>
        private void BlindAction()
        {
            _npc.ParamsData.AddBodyKillerRadiusVal(-1);
            _npc.StatusData.IsBlinded = true;
        }

        /// <summary>
        /// The first play drains 100 sprint charge and may start the collapse animation, which
        /// Hellsing follows with Summon. Every play then recovers 0.6 (Hellsing) or 0.45 charge.
        /// From a charge of 0 that takes about 167 or 223 plays to reach 100, and then the effect
        /// removes itself.
        /// </summary>
        private void ExhaustedAction()
        {
            if(!_npc.StatusData.IsExhausted)
            {
                _npc.StatusData.IsExhausted = true;
                _npc.ParamsData.ChangeSprintCharge(-100);
                if (NpcStatusDataController.CompareToStatus(_npc, NpcStatusDataController.StatusE.CanLaunchExhaustedAnim))
                {
                    _npc.LaunchAnimation(NpcBase.AnimationTypeE.ExhaustedGetDown);
                    if (_npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Hellsing)
                    {
                        _npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = (a, b) =>
                        {
                            _npc.LaunchAnimation(NpcBase.AnimationTypeE.Summon);
                            _npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;
                        };
                    }
                }
            }

            if (_npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Hellsing)
            { 
                _npc.ParamsData.ChangeSprintCharge(0.6f);
            }
            else //non hs
            { 
                _npc.ParamsData.ChangeSprintCharge(0.45f);
            }

            if (_npc.ParamsData.GetSprintCharge() >= 100)
            {
                StatusEffectController.RemoveByTid(_npc, EffectTidE.Exhausted);
            }
        }

        /// <summary>
        /// After the 600-pass delay this check runs once and the effect then finishes. The NPC is
        /// killed only if it stands in water, is not being carried, and is drunk-asleep or stunned.
        /// </summary>
        private void DrownNpcInWater()
        {
            if (_npc.StatusData.IsDead) { return; }

            var area = AreaManager.GetObjectArea(_npc.GetReyCastPosition());
            if (AreaManager.IsWater(area))
            { 
                if (_npc.StatusData.CarryingNpc == null && 
                   (_npc.StatusData.IsDrunkSleep || _npc.StatusData.IsStuned))
                {
                    NpcController.KillNpc(_npc);
                    _npc.StatusData.KilledWithAccident = true;
                }
            }
        }

        /// <summary>
        /// Used by Invisible (45 plays) and InvisibleHellsing (7 plays); AffectStatuses clears the
        /// flag on removal.
        /// </summary>
        private void MakeInvisible()
        {
            _npc.StatusData.Invisible = true;
        }

        private void MakeAlerted()
        {
            _npc.StatusData.IsAlerted = true;
        }

        /// <summary>
        /// Centred on the player, not on _npc. Each hibernated, visible NPC within radius 30
        /// becomes undead, wakes, and has its AI chains stopped before switching to undead
        /// behaviour.
        /// </summary>
        private void WakeUpUndead()
        {
            var npcNear = NpcController.GetNearbyNpcList(NpcController.GetPlayer(), 30,
                NpcStatusDataController.StatusE.IsHibernated,
                ignoreSelf: true, onlyVisible: true);

            if (npcNear.Count > 0)
            {
                npcNear.ForEach(npc =>
                {
                    npc.StatusData.IsHibernated = false;
                    npc.StatusData.IsUndead = true;
                    npc.GetNpcBaseAlternativeAnimation().EnableUndeadAnimation();
                    npc.WakeNpc();
                    npc.BaseAiComp.StopAllChains(true);
                    npc.BaseAiComp.BecomeUndead();
                });
            }
        }
    }
}
