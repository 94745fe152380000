using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.Weapons
{
    /// <summary>
    /// Deals a weapon's blow: finds the characters it can reach around a position and applies
    /// what the weapon does to them (kill, stun, hibernate, hide the body), recording the outcome
    /// on the weapon. Also keeps every weapon made during a level so a level can drop them all.
    /// </summary>
    public static class DamageController
    {
        /// <summary>
        /// Fixed ticks a stunning blow keeps its victim down: the 200 that the game's other
        /// stuns (StoonNpc(200)) use.
        /// </summary>
        public const int StunTime = 200;
        /// <summary>
        /// How far from the line between the player and a trap a victim may stand and still be
        /// caught by the trap: a plain default.
        /// </summary>
        public const float TrapLineWidth = 10f;

        private static readonly List<Weapon> _weaponInstList = new List<Weapon>();

        public static void RegisterWeapon(Weapon weapon)
        {
            _weaponInstList.Add(weapon);
        }

        public static void UnregisterWeapon(Weapon weapon)
        {
            _weaponInstList.Remove(weapon);
        }

        public static void DestroyAllWeaponInst()
        {
            foreach (Weapon weapon in _weaponInstList.ToList())
            {
                weapon.Destruct();
            }
            _weaponInstList.Clear();
        }

        /// <summary>
        /// Whether the blow can touch this character at all, wherever it stands.
        /// </summary>
        private static bool CanHit(Weapon weapon, NpcBase npc, NpcBase attacker)
        {
            if (npc == null || npc == attacker || !npc.IsInit() || npc.GetNpcCompsData().Clip == null)
            {
                return false;
            }
            if (weapon.MaskId.Contains(npc.GetinstId()) || npc.StatusData.WeaponImmuneList.Contains(weapon.WeaponType))
            {
                return false;
            }
            switch (weapon.WeaponType)
            {
                case Weapon.WeaponTypeE.HideBody:
                    return npc.StatusData.IsDead && !npc.StatusData.IsCovered;
                case Weapon.WeaponTypeE.KillAndHideBody:
                case Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody:
                    return !npc.StatusData.IsCovered && (npc.StatusData.IsDead ||
                        NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.CanBeKilled));
                case Weapon.WeaponTypeE.GirlStunAttack:
                case Weapon.WeaponTypeE.StunBaton:
                case Weapon.WeaponTypeE.GroupStunning:
                    return NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.CanBeStunned);
                case Weapon.WeaponTypeE.HibernationAttack:
                    return !npc.StatusData.IsDead && npc.StatusData.IsVampire && !npc.StatusData.IsHibernated && !npc.StatusData.IsPlayer;
                default:
                    return NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.CanBeKilled);
            }
        }

        private static Vector3 BlowCenter(Vector3 position, Weapon weapon)
        {
            return position + new Vector3(weapon.Shift.x, weapon.Shift.y, 0);
        }

        /// <summary>
        /// The characters the blow reaches from the position, nearest first.
        /// </summary>
        private static List<NpcBase> Victims(Weapon weapon, Vector3 position, NpcBase attacker)
        {
            Vector3 center = BlowCenter(position, weapon);
            return NpcController.GetNpcList()
                .Where(npc => CanHit(weapon, npc, attacker) && Vector2.Distance(npc.GetReyCastPosition(), center) <= weapon.Radius)
                .OrderBy(npc => Vector2.Distance(npc.GetReyCastPosition(), center))
                .ToList();
        }

        /// <summary>
        /// The nearest character the weapon would hit from the position, or null.
        /// </summary>
        public static NpcBase AvailableVictim(Weapon weapon, Vector3 position, NpcBase attacker = null)
        {
            return Victims(weapon, position, attacker).FirstOrDefault();
        }

        /// <summary>
        /// Whether the attacker's current weapon reaches the character from where the attacker
        /// stands, facing it.
        /// </summary>
        public static bool CanReachNpc(NpcBase attacker, NpcBase npc)
        {
            if (attacker.CurrWeapon == null)
            {
                return false;
            }
            Weapon weapon = attacker.CurrWeapon;
            return CanHit(weapon, npc, attacker) &&
                   Vector2.Distance(npc.GetReyCastPosition(), BlowCenter(attacker.GetReyCastPosition(), weapon)) <= weapon.Radius;
        }

        /// <summary>
        /// Plays the blow at the position: hits the nearest victim (SingleTarget) or every victim
        /// in the radius. LastVictim and KilledCount describe this blow only.
        /// </summary>
        public static void PlayDamageInPosition(Vector3 position, Weapon weapon, NpcBase attacker = null)
        {
            weapon.LastVictim = null;
            weapon.KilledCount = 0;

            List<NpcBase> victims = Victims(weapon, position, attacker);
            if (weapon.SingleTarget && victims.Count > 1)
            {
                victims.RemoveRange(1, victims.Count - 1);
            }

            foreach (NpcBase victim in victims)
            {
                AddDamageToNpc(victim, weapon);
            }

            if (victims.Count > 0 && weapon.SoundString != null && weapon.SoundString.Length > 0)
            {
                AudioController.Instance.PlayAudio(weapon.SoundString, AudioController.ChannelTypeE.Effects);
            }
        }

        /// <summary>
        /// For traps the player lures or carries a victim into: the victim is the nearest one
        /// standing within the radius of the trap or along the way from the player to the trap.
        /// Returns whether there was one.
        /// </summary>
        public static bool CheckVictimBetweenPlayerAndTrapAndInflictDamage(Weapon weapon, Vector3 trapPosition)
        {
            weapon.LastVictim = null;
            weapon.KilledCount = 0;

            NpcBase player = NpcController.GetPlayer();
            Vector3 center = BlowCenter(trapPosition, weapon);
            Vector2 trap = new Vector2(center.x, center.y);
            Vector2 from = player != null ? (Vector2)player.GetReyCastPosition() : trap;

            NpcBase victim = NpcController.GetNpcList()
                .Where(npc => npc != player && CanHit(weapon, npc, player))
                .Select(npc => new { npc, dist = DistanceToSegment(npc.GetReyCastPosition(), from, trap) })
                .Where(e => Vector2.Distance(e.npc.GetReyCastPosition(), center) <= weapon.Radius || e.dist <= TrapLineWidth)
                .OrderBy(e => Vector2.Distance(e.npc.GetReyCastPosition(), center))
                .Select(e => e.npc)
                .FirstOrDefault();

            if (victim == null)
            {
                return false;
            }

            AddDamageToNpc(victim, weapon);
            return true;
        }

        private static float DistanceToSegment(Vector3 point, Vector2 a, Vector2 b)
        {
            Vector2 p = new Vector2(point.x, point.y);
            Vector2 ab = b - a;
            float len = ab.sqrMagnitude;
            float t = len > 0 ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / len) : 0;
            return Vector2.Distance(p, a + ab * t);
        }

        /// <summary>
        /// Applies the weapon to one character. A kill counts on the weapon and runs its kill
        /// callbacks; a trap's kill passes for an accident.
        /// </summary>
        public static void AddDamageToNpc(NpcBase npc, Weapon weapon)
        {
            if (npc.StatusData.WeaponImmuneList.Contains(weapon.WeaponType))
            {
                return;
            }

            switch (weapon.WeaponType)
            {
                case Weapon.WeaponTypeE.GirlStunAttack:
                case Weapon.WeaponTypeE.StunBaton:
                case Weapon.WeaponTypeE.GroupStunning:
                    if (NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.CanBeStunned) && npc.BaseAiComp != null)
                    {
                        npc.BaseAiComp.StoonNpc(StunTime);
                        weapon.LastVictim = npc;
                    }
                    return;
                case Weapon.WeaponTypeE.HibernationAttack:
                    if (!npc.StatusData.IsDead && npc.StatusData.IsVampire && !npc.StatusData.IsHibernated)
                    {
                        npc.StatusData.IsHibernated = true;
                        npc.StunNpc();
                        weapon.LastVictim = npc;
                    }
                    return;
                case Weapon.WeaponTypeE.HideBody:
                    if (npc.StatusData.IsDead)
                    {
                        npc.StatusData.IsCovered = true;
                        weapon.LastVictim = npc;
                    }
                    return;
            }

            bool wasDead = npc.StatusData.IsDead;
            if (!wasDead)
            {
                // Set before the kill so whoever reacts to the death already sees an accident.
                npc.StatusData.KilledWithAccident = !Weapon.IsMelee(weapon.WeaponType);
                NpcController.KillNpc(npc);
                if (!npc.StatusData.IsDead)
                {
                    npc.StatusData.KilledWithAccident = false;
                    return;
                }
            }

            switch (weapon.WeaponType)
            {
                case Weapon.WeaponTypeE.KillAndHideBody:
                case Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody:
                    npc.StatusData.IsCovered = true;
                    break;
                case Weapon.WeaponTypeE.InflictDamageAccidentReportedCovered:
                    npc.StatusData.IsReportedToCops = true;
                    npc.StatusData.IsCovered = true;
                    break;
            }

            weapon.LastVictim = npc;
            if (!wasDead)
            {
                weapon.KilledCount++;
                weapon.VictimsCount++;
                foreach (var onKill in weapon.OnKillList.ToList())
                {
                    onKill();
                }
            }
        }
    }
}
