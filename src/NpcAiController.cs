/*
 * Sets an NPC's AI type. It records the type, attaches the AI component (CharLogic for Player,
 * NpcBaseAi for every other type) and sets per-type status flags and immunity effects. It then
 * adds the NPC to NpcController's special list. For Player it also registers the NPC as the
 * player, attaches the audio listener to the player's clip and equips the player.
 * UpdatePlayerToType chooses weapon, starting item and animation library from
 * GameController.CurrentPlayerType, and the Hellsing type also starts a hellhound spawner.
 */
using System.Diagnostics;
using Assets.Scripts.Char;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Item;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;
using Action = BehaviorDesigner.Runtime.Tasks.Action;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;
using Random = UnityEngine.Random;
using System;

public class NpcAiController
{
    /// <summary>
    /// Numbering starts at 1, so default(NpcAiTypeE), which is 0, matches no named type and falls
    /// to the default case in UpdateAiToType.
    /// </summary>
    public enum NpcAiTypeE
    {
        Normal=1,
        Cop,
        Static,
        Player,
        Security,
        Creature,
        Doctor,
        SWAT,
        Mario,
        Fireman,
        SpecialAgent,
        PestControl,
        PlayerBodyguard,
        GoGoGirl,
        Racer,
        Civil,
        DealerSwat,
        Biker,
        SimpleGirls,
        BodyBilders,
        Bear,
        StaticCreature,
        Butcher,
        Alien,
        Hellhound,
        Occultist
    };

    /// <summary>
    /// A null NPC is ignored. Each call adds a new component with AddComponent, so calling it twice
    /// on the same NPC leaves two AI components, and BaseAiComp points to the newer one. Cases only
    /// set the flags they name. Normal, Alien, GoGoGirl, Racer and types with no case, such as
    /// Biker or Bear, keep whatever flags StatusData already holds.
    /// </summary>
    public static void UpdateAiToType(NpcBase npcBase, NpcAiTypeE typeE)
    {
        if (npcBase == null)
        {
            return;
        }

        npcBase.StatusData.NpcAiType = typeE;

        if (typeE == NpcAiTypeE.Player)
        {
            npcBase.BaseAiComp = npcBase.GetNpcCompsData().Clip.AddComponent<CharLogic>();
        }
        else
        {
            npcBase.BaseAiComp = npcBase.GetNpcCompsData().Clip.AddComponent<NpcBaseAi>();
        }

        switch (typeE)
        {
            case NpcAiTypeE.Normal:
                break;
            case NpcAiTypeE.Occultist:
                npcBase.StatusData.CanReactToDance = false;
                break;
            // Cop is killable but not stunnable, and gets melee immunity. SpecialAgent, Fireman
            // and PestControl set the same flags with IsCop false. Fireman adds fire immunity and
            // PestControl adds acid trap smoke immunity.
            case NpcAiTypeE.Cop:
                npcBase.StatusData.IsKillable = true;
                npcBase.StatusData.IsStunable = false;
                npcBase.StatusData.IsCop = true;
                npcBase.StatusData.IsSpecial = true;

                StatusEffectController.AddUnique(npcBase, StatusEffectData.EffectTidE.MeleeWeaponsImmune);
                break;
            case NpcAiTypeE.SpecialAgent:
                npcBase.StatusData.IsKillable = true;
                npcBase.StatusData.IsStunable = false;
                npcBase.StatusData.IsCop = false;
                npcBase.StatusData.IsSpecial = true;

                StatusEffectController.AddUnique(npcBase, StatusEffectData.EffectTidE.MeleeWeaponsImmune);
                break;
            case NpcAiTypeE.Fireman:
                npcBase.StatusData.IsKillable = true;
                npcBase.StatusData.IsStunable = false;
                npcBase.StatusData.IsCop = false;
                npcBase.StatusData.IsSpecial = true;

                StatusEffectController.AddUnique(npcBase, StatusEffectData.EffectTidE.MeleeWeaponsImmune);
                StatusEffectController.AddUnique(npcBase, StatusEffectData.EffectTidE.FireImmune);
                break;
            case NpcAiTypeE.PestControl:
                npcBase.StatusData.IsKillable = true;
                npcBase.StatusData.IsStunable = false;
                npcBase.StatusData.IsCop = false;
                npcBase.StatusData.IsSpecial = true;

                StatusEffectController.AddUnique(npcBase, StatusEffectData.EffectTidE.MeleeWeaponsImmune);
                StatusEffectController.AddUnique(npcBase, StatusEffectData.EffectTidE.AcidTrapSmokeImmune);
                break;
            // Unlike the other guard-like types, the bodyguard stays stunnable.
            case NpcAiTypeE.PlayerBodyguard:
                npcBase.StatusData.IsKillable = true;
                npcBase.StatusData.IsStunable = true;
                npcBase.StatusData.IsCop = false;
                npcBase.StatusData.IsBodyguard = true;
                npcBase.StatusData.IsSpecial = true;

                StatusEffectController.AddUnique(npcBase, StatusEffectData.EffectTidE.MeleeWeaponsImmune);
                break;
            case NpcAiTypeE.Butcher:
                npcBase.StatusData.CanReactToDance = false;
                npcBase.StatusData.CanSearchBodies = false;
                break;
            case NpcAiTypeE.Alien:
                break;
            case NpcAiTypeE.GoGoGirl:
                break;
            case NpcAiTypeE.Racer:
                break;
            case NpcAiTypeE.Civil:
                npcBase.StatusData.IsKillable = true;
                npcBase.StatusData.IsStunable = true;
                npcBase.StatusData.IsCop = false;
                npcBase.StatusData.IsSpecial = false;
                break;
            // Doctor, Mario and Hellhound are the types here that set IsKillable to false.
            case NpcAiTypeE.Doctor:
                npcBase.StatusData.IsKillable = false;
                npcBase.StatusData.IsStunable = false;
                npcBase.StatusData.IsDoctor = true;
                npcBase.StatusData.IsSpecial = true;
                break;
            case NpcAiTypeE.Static:
                npcBase.StatusData.IsStatic = true;
                break;
            case NpcAiTypeE.StaticCreature:
                npcBase.StatusData.IsStunable = false;
                npcBase.StatusData.IsStatic = true;
                npcBase.StatusData.CanSearchBodies = false;
                npcBase.StatusData.IsCreature = true;
                break;
            // SetPlayer must run before UpdatePlayerToType, because that method reaches the player
            // through NpcController.GetPlayer() to swap the animation library.
            case NpcAiTypeE.Player:
                NpcController.SetPlayer(npcBase);
                npcBase.SetPlayer();
                AudioController.Instance.SetFixedListenerParent(npcBase.GetNpcCompsData().Clip.gameObject);
                UpdatePlayerToType(npcBase);

                // Body carrying is turned off only when save data exists and its current level
                // number is 0. With no save data the flag is left as it was.
                if ((SaveGameController.Instance.GetSaveGameData() != null) &&
                    (SaveGameController.Instance.GetSaveGameData().CurrentLevelNum == 0))
                {
                    npcBase.StatusData.CanCarryBody = false;    
                }

                break;
            case NpcAiTypeE.Security:
                npcBase.StatusData.CanModifySusp = false;
                npcBase.StatusData.IsSpecial = true;
                break;
            case NpcAiTypeE.Creature:
                npcBase.StatusData.IsStunable = false;
                npcBase.StatusData.CanSearchBodies = false;
                npcBase.StatusData.IsCreature = true;
                break;
            case NpcAiTypeE.SWAT:
                npcBase.StatusData.IsKillable = true;
                npcBase.StatusData.IsStunable = false;
                npcBase.StatusData.IsSWAT = true;
                npcBase.StatusData.IsSpecial = true;

                StatusEffectController.AddUnique(npcBase, StatusEffectData.EffectTidE.MeleeWeaponsImmune);
                break;
            case NpcAiTypeE.DealerSwat:
                npcBase.StatusData.IsKillable = true;
                npcBase.StatusData.IsStunable = false;
                npcBase.StatusData.IsSWAT = true;
                npcBase.StatusData.IsSpecial = true;
                
                StatusEffectController.AddUnique(npcBase, StatusEffectData.EffectTidE.MeleeWeaponsImmune);
                break;
            case NpcAiTypeE.Mario:
                npcBase.StatusData.IsKillable = false;
                npcBase.StatusData.IsStunable = false;
                npcBase.StatusData.IsSpecial = true;
                npcBase.StatusData.IsMario = true;
                break;
            // Hellhound also sets IsImmuneToDamage and is registered separately through
            // NpcController.SetHellhound.
            case NpcAiTypeE.Hellhound:
                npcBase.StatusData.IsKillable = false;
                npcBase.StatusData.IsStunable = false;
                npcBase.StatusData.IsSpecial = true;
                npcBase.StatusData.CanReactToDance = false;
                npcBase.StatusData.IsImmuneToDamage = true;
                npcBase.StatusData.IsCreature = true;

                NpcController.SetHellhound(npcBase);
                break;
            default:
                break;
        }

        // Every type, including Normal and unmatched values, is passed to AddToSpecList.
        NpcController.AddToSpecList(npcBase);
    }

    /// <summary>
    /// The player type comes from GameController.CurrentPlayerType, not from the NPC's own data,
    /// and is then copied into StatusData.PlayerType. Kill callbacks give 40 points for the knife
    /// ("quick stab"), 50 for the ninja sword ("slash") and 20 for the saw ("butchered"). The
    /// Hellsing sword gets no score callback. An unmatched type gets no weapon, but its animations
    /// are still refreshed at the end.
    /// </summary>
    private static void UpdatePlayerToType(NpcBase npc)
    {
        NpcStatusData.PlayerTypeE playerT = GameController.CurrentPlayerType;
        string strPath = string.Empty;
        // The labels are translated once, before the switch, and captured by the kill callbacks.
        // They therefore keep the language that was active when the player was equipped.
        string _quickStabString = Lang.Transl("quick stab");
        string _slashString = Lang.Transl("slash");
        string _butcheredString = Lang.Transl("butchered");
        GameObject animObj;
        tk2dSpriteAnimation animLib;

        switch (playerT)
        {
            case NpcStatusData.PlayerTypeE.Common:
                npc.StatusData.PlayerType = NpcStatusData.PlayerTypeE.Common;

                npc.CurrWeapon = new Weapon(Weapon.WeaponTypeE.Knife, default(Vector2));
                npc.CurrWeapon.OnKillList.Add(() => GameController.Instance.AddScore(40, _quickStabString));
                // Every branch adds the player's own clip instance ID to the new weapon's MaskId
                // list.
                npc.CurrWeapon.MaskId.Add(npc.GetNpcCompsData().Clip.GetInstanceID());
                break;
            case NpcStatusData.PlayerTypeE.Policeman:
                npc.StatusData.PlayerType = NpcStatusData.PlayerTypeE.Policeman;
                npc.StatusData.CanUseTraps = false;
                npc.StatusData.CanCarryBodyUndetected = true;
                npc.GetInventory().AddItemAndShow(ItemTemplate.ItemTidE.CopPlayerHandCuffs);

                // The loaded prefab's tk2dSpriteAnimation replaces the library on the registered
                // player's animator. The Policeman, Girl, Ninja, Woodman and Hellsing branches
                // repeat this with different paths.
                strPath = "Animations/saCopKiller";
                animObj = GameObjectManager.GOManager.Load(strPath);
                animLib = animObj.GetComponent<tk2dSpriteAnimation>();
                NpcController.GetPlayer().GetNpcCompsData().AnimatorComp.Library = animLib;

                npc.CurrWeapon = new Weapon(Weapon.WeaponTypeE.Knife, default(Vector2));
                npc.CurrWeapon.OnKillList.Add(() => GameController.Instance.AddScore(40, _quickStabString));
                npc.CurrWeapon.MaskId.Add(npc.GetNpcCompsData().Clip.GetInstanceID());
                break;
            case NpcStatusData.PlayerTypeE.Girl:
                npc.StatusData.PlayerType = NpcStatusData.PlayerTypeE.Girl;

                strPath = "Animations/saModelKiller";
                animObj = GameObjectManager.GOManager.Load(strPath);
                animLib = animObj.GetComponent<tk2dSpriteAnimation>();
                NpcController.GetPlayer().GetNpcCompsData().AnimatorComp.Library = animLib;

                npc.CurrWeapon = new Weapon(Weapon.WeaponTypeE.Knife, default(Vector2));
                npc.CurrWeapon.OnKillList.Add(() => GameController.Instance.AddScore(40, _quickStabString));
                npc.CurrWeapon.MaskId.Add(npc.GetNpcCompsData().Clip.GetInstanceID());
                break;
            case NpcStatusData.PlayerTypeE.Ninja:
                npc.StatusData.PlayerType = NpcStatusData.PlayerTypeE.Ninja;
                StatusEffectController.AddUnique(npc, StatusEffectData.EffectTidE.ContantSpeedUp);
                npc.GetInventory().AddItemAndShow(ItemTemplate.ItemTidE.NinjaSmokeGranade);

                strPath = "Animations/saNinja2";
                animObj = GameObjectManager.GOManager.Load(strPath);
                animLib = animObj.GetComponent<tk2dSpriteAnimation>();
                NpcController.GetPlayer().GetNpcCompsData().AnimatorComp.Library = animLib;

                npc.CurrWeapon = new Weapon(Weapon.WeaponTypeE.Sword, default(Vector2));
                npc.CurrWeapon.OnKillList.Add(() => GameController.Instance.AddScore(50, _slashString));
                npc.CurrWeapon.MaskId.Add(npc.GetNpcCompsData().Clip.GetInstanceID());
                break;
            case NpcStatusData.PlayerTypeE.Woodman:
                npc.StatusData.PlayerType = NpcStatusData.PlayerTypeE.Woodman;
                StatusEffectController.AddUnique(npc, StatusEffectData.EffectTidE.ContantSpeedDown);
                npc.GetInventory().AddItemAndShow(ItemTemplate.ItemTidE.WoodmanSaw);

                strPath = "Animations/saSawMan";
                animObj = GameObjectManager.GOManager.Load(strPath);
                animLib = animObj.GetComponent<tk2dSpriteAnimation>();
                NpcController.GetPlayer().GetNpcCompsData().AnimatorComp.Library = animLib;

                npc.CurrWeapon = new Weapon(Weapon.WeaponTypeE.Saw, default(Vector2));
                npc.CurrWeapon.OnKillList.Add(() => GameController.Instance.AddScore(20, _butcheredString));
                npc.CurrWeapon.MaskId.Add(npc.GetNpcCompsData().Clip.GetInstanceID());
                break;
            case NpcStatusData.PlayerTypeE.Hellsing:
                npc.StatusData.PlayerType = NpcStatusData.PlayerTypeE.Hellsing;
                npc.GetInventory().AddItemAndShow(ItemTemplate.ItemTidE.HellsingHolyWater);

                strPath = "Animations/saHellsing";
                animObj = GameObjectManager.GOManager.Load(strPath);
                animLib = animObj.GetComponent<tk2dSpriteAnimation>();
                NpcController.GetPlayer().GetNpcCompsData().AnimatorComp.Library = animLib;

                npc.CurrWeapon = new Weapon(Weapon.WeaponTypeE.HellsingSword, default(Vector2));
                npc.CurrWeapon.MaskId.Add(npc.GetNpcCompsData().Clip.GetInstanceID());

                // The spawner is placed at the player's position, which relies on BaseAiComp
                // having been set earlier in UpdateAiToType. It is activated right away.
                SpawnerNpc hellhoundSpawner = SpawnerController.CreateHellhoundSpawner();
                hellhoundSpawner.transform.position = npc.BaseAiComp.transform.position;
                hellhoundSpawner.ActivateSpawn();
                break;
            default:
                break;
        }

        // This runs after every branch, including the default, so alternative animations match
        // whichever library is now set.
        NpcController.GetPlayer().GetNpcBaseAlternativeAnimation().UpdateAnimations();
    }
}
