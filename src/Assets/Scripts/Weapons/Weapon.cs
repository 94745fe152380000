using System;
using System.Collections.Generic;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.Weapons
{
    /// <summary>
    /// What hurts a character: the player's blade or fist, or a trap's blow. It holds the damage
    /// radius around the point where DamageController plays it, the characters it must spare
    /// (MaskId, clip instance ids), the score callbacks run for each kill, and what the last blow
    /// did (LastVictim, KilledCount, VictimsCount).
    /// </summary>
    public class Weapon
    {
        public enum WeaponTypeE
        {
            Fist,
            Knife,
            Sword,
            Saw,
            HellsingSword,
            StunBaton,
            GirlStunAttack,
            GroupStunning,
            HibernationAttack,
            HollyWaterBottle,
            HideBody,
            KillAndHideBody,
            KillAndHideBodyAfterFallAndCarriedBody,
            InflictDamage,
            InflictDamageAccidentReportedCovered,
            AcidSmoke,
            BombExplosion,
            GasExplosion,
            FireInRooms,
            Bookshelf,
            KillingHorse,
            TankFire,
            ThrowGrenadeSmokeNinja,
            TreeFall
        }

        /// <summary>
        /// Radius of a blow dealt by hand: the distance (10) within which CharLogic picks a body.
        /// </summary>
        public const float MeleeRadius = 10f;
        /// <summary>
        /// Radius of a trap's blow: a plain default.
        /// </summary>
        public const float TrapRadius = 20f;

        public WeaponTypeE WeaponType;
        /// <summary>
        /// Added to the position the blow is played at.
        /// </summary>
        public Vector2 Shift;
        public float Radius;
        /// <summary>
        /// Only the nearest victim is hit when set; otherwise every victim in the radius.
        /// </summary>
        public bool SingleTarget;
        /// <summary>
        /// Sound played when the blow hits someone; null or empty plays nothing.
        /// </summary>
        public string[] SoundString;
        /// <summary>
        /// Clip instance ids of characters this weapon never hits.
        /// </summary>
        public List<int> MaskId = new List<int>();
        /// <summary>
        /// Run once for every character the weapon kills.
        /// </summary>
        public List<Action> OnKillList = new List<Action>();
        /// <summary>
        /// The character hit by the latest blow, null when it hit no one.
        /// </summary>
        public NpcBase LastVictim;
        /// <summary>
        /// Kills made by the latest blow.
        /// </summary>
        public int KilledCount;
        /// <summary>
        /// Kills made since the owner last reset it.
        /// </summary>
        public int VictimsCount;

        public Weapon(WeaponTypeE weaponType, Vector2 shift = default(Vector2))
        {
            WeaponType = weaponType;
            Shift = shift;
            Radius = IsMelee(weaponType) ? MeleeRadius : TrapRadius;
            SingleTarget = IsMelee(weaponType);
            DamageController.RegisterWeapon(this);
        }

        /// <summary>
        /// Blows dealt by a character's own hand; everything else is a trap or an accident.
        /// </summary>
        public static bool IsMelee(WeaponTypeE weaponType)
        {
            switch (weaponType)
            {
                case WeaponTypeE.Fist:
                case WeaponTypeE.Knife:
                case WeaponTypeE.Sword:
                case WeaponTypeE.Saw:
                case WeaponTypeE.HellsingSword:
                case WeaponTypeE.StunBaton:
                case WeaponTypeE.GirlStunAttack:
                case WeaponTypeE.HibernationAttack:
                    return true;
                default:
                    return false;
            }
        }

        public void Destruct()
        {
            OnKillList.Clear();
            MaskId.Clear();
            LastVictim = null;
            KilledCount = 0;
            VictimsCount = 0;
            DamageController.UnregisterWeapon(this);
        }
    }
}
