/*
 * Runs the status effects that each NPC carries, once per call. ProcessNpcEffect first adds
 * effects from the NPC's inventory items, then calls StatusEffectData.ProcessEffect on each entry
 * in StatusEffectsList. After that it removes the entries that have finished and are not
 * continuous. Removal always goes through AffectStatuses, which undoes the status flags an effect
 * had set, and some undo steps add or remove further effects. Effects can also call back into this
 * class to add entries or remove themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Item;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
    public class StatusEffectController
    {
        public static void ProcessNpcEffect(NpcBase npc)
        {
            // Runs before any effect plays in this pass, so values that effects add during the
            // pass build on the reset state.
            npc.ParamsData.ResetEffects();

            foreach (var item in npc.GetInventory().GetInventoryList())
            {
                if (item.GetEffectData() != null)
                {
                    // StatusEffectData does not override Equals, so this checks for the same
                    // instance, not the same effect type; an item keeps contributing one shared
                    // object.
                    if (npc.StatusEffectsList.Count == 0 || !npc.StatusEffectsList.Contains(item.GetEffectData()))
                    {
                        npc.StatusEffectsList.Add(item.GetEffectData());
                    }
                }
            }

            if (npc.StatusEffectsList.Count > 0)
            {
                // An indexed loop reads Count on every turn, so an effect added while the loop
                // runs, such as PoisionKill added by PoisonedAction, is processed in this same
                // pass; a foreach would throw when the list changes.
                for (int i = 0; i < npc.StatusEffectsList.Count; i++)
                {
                    var effect = npc.StatusEffectsList[i];
                    effect.ProcessEffect();
                }
            }

            // Type ids are collected before RemoveAll drops the entries, because RemoveByTid still
            // needs them to run AffectStatuses; e.g. Blind finishes after 90 plays, is removed,
            // and IsBlinded is cleared.
            var tidsToRemove = new List<StatusEffectData.EffectTidE>();
            foreach (var effect in npc.StatusEffectsList)
            {
                if (effect.IsPlayed && !effect.Continuous)
                {
                    tidsToRemove.Add(effect._effectTid);
                }
            }
           
            npc.StatusEffectsList.RemoveAll(e => e.IsPlayed && !e.Continuous);
            tidsToRemove.ForEach(e => RemoveByTid(npc, e));
        }

        /// <summary>
        /// Matches by effect type, not by instance, so an NPC holds at most one effect of each type
        /// added through this method.
        /// </summary>
        public static void AddUnique(NpcBase npc, StatusEffectData.EffectTidE tid)
        {
            if (!npc.StatusEffectsList.Any(e => e._effectTid == tid))
            {
                npc.StatusEffectsList.Add(new StatusEffectData(npc, tid));
            }
        }

        public static void AddUnique(NpcBase npc, StatusEffectData effect)
        {
            if (!npc.StatusEffectsList.Any(e => e._effectTid == effect._effectTid))
            {
                npc.StatusEffectsList.Add(effect);
            }
        }

        /// <summary>
        /// Returns null for a null NPC or when no effect of that type is present.
        /// </summary>
        public static StatusEffectData GetInList(NpcBase npc, StatusEffectData.EffectTidE tid)
        {
            if (npc == null)
            {
                return null;
            }

            return npc.StatusEffectsList.FirstOrDefault(e => e._effectTid == tid);
        }

        /// <summary>
        /// Undoes the effect's status flags first, then drops every list entry of that type.
        /// </summary>
        public static void RemoveByTid(NpcBase npc, StatusEffectData.EffectTidE tid)
        {
            AffectStatuses(npc, tid);
            npc.StatusEffectsList.RemoveAll(e => e._effectTid == tid);
        }

        public static void AffectStatuses(NpcBase npc, StatusEffectData.EffectTidE tid)
        {
            switch (tid)
            {
                case StatusEffectData.EffectTidE.Blind:
                    npc.StatusData.IsBlinded = false;
                    break;
                case StatusEffectData.EffectTidE.Invisible:
                    npc.StatusData.Invisible = false;
                    break;
                case StatusEffectData.EffectTidE.InvisibleHellsing:
                    npc.StatusData.Invisible = false;
                    break;
                case StatusEffectData.EffectTidE.Alerted:
                    npc.StatusData.IsAlerted = false;
                    break;
                // Ending massacre mode leaves the NPC exhausted and stops the saw damage;
                // RemoveByTid on SawTouch finds no case here and only removes the entry.
                case StatusEffectData.EffectTidE.MassacreMode:
                    npc.StatusData.IsMassacreMode = false;
                    npc.StatusData.MassacreTimeVal = 0;
                    AddUnique(npc, StatusEffectData.EffectTidE.Exhausted);
                    RemoveByTid(npc, StatusEffectData.EffectTidE.SawTouch);
                    break;
                case StatusEffectData.EffectTidE.Exhausted:
                    Debug.Log("Exhausted");
                    // When the get-up animation can play, IsExhausted stays true until it
                    // completes; the callback replaces any other AnimationCompleted handler and
                    // then clears itself.
                    if (!npc.StatusData.IsDead && !npc.StatusData.IsArrested && !npc.StatusData.IsStuned
                        && npc.StatusData.CarryingNpc == null)
                    {
                        npc.LaunchAnimation(NpcBase.AnimationTypeE.ExhaustedGetUp);
                        npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = (a, b) =>
                        {
                            npc.StatusData.IsExhausted = false;
                            npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;
                            Debug.Log("AnimCompleted");
                        };
                    }
                    else
                    {
                        npc.StatusData.IsExhausted = false;
                    }
                    break;
                case StatusEffectData.EffectTidE.MeleeWeaponsImmune:
                    npc.StatusData.WeaponImmuneList.Remove(Weapon.WeaponTypeE.Knife);
                    npc.StatusData.WeaponImmuneList.Remove(Weapon.WeaponTypeE.Sword);
                    npc.StatusData.WeaponImmuneList.Remove(Weapon.WeaponTypeE.Saw);
                    break;
            }
        }

        /// <summary>
        /// Does not remove anything at once: it marks the effect as finished and non-continuous, so
        /// the next ProcessNpcEffect pass removes it and runs AffectStatuses.
        /// </summary>
        public static void RemoveInTurn(NpcBase npc, StatusEffectData.EffectTidE tid)
        {
            var effect = GetInList(npc, tid);
            if (effect != null)
            {
                effect.Continuous = false;
                effect.IsPlayed = true;
            }
        }

        private static List<NpcBase> ChooseTargets(StatusEffectData.EffectTargetE effectTarget)
        {
            var targets = new List<NpcBase>();
            // The checks are independent; No and Self match none of them and give an empty list.
            if (effectTarget == StatusEffectData.EffectTargetE.All)
            {
                targets.AddRange(NpcController.GetNpcList());
            }
            if (effectTarget == StatusEffectData.EffectTargetE.Player)
            {
                targets.Add(NpcController.GetPlayer());
            }
            if (effectTarget == StatusEffectData.EffectTargetE.AllExceptPlayer)
            {
                targets.AddRange(NpcController.GetNpcList().Where(e => !e.StatusData.IsPlayer).ToList());
            }

            return targets;
        }

        private static bool CanApplyEffect(NpcStatusData data, StatusEffectData.EffectTidE effect)
        {
            // Only SneakersSpeed and AvoidArrest can return true; every other effect type returns
            // false.
            if (effect == StatusEffectData.EffectTidE.SneakersSpeed)
            {
                return !data.IsDead && !data.IsStuned && !data.IsArrested;
            }
            if (effect == StatusEffectData.EffectTidE.AvoidArrest)
            {
                return !data.IsDead && !data.IsStuned && !data.IsArrested;
            }

            return false;
        }
    }
}
