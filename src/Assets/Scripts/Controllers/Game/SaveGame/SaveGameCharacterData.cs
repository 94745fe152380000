/*
 * Serializable record of one playable character type and whether it is unlocked; each instance
 * starts locked, and OpenCharacter only ever sets the flag.
 */
using Assets.Scripts.Item;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game.SaveGame
{
    [System.Serializable]
    public class SaveGameCharacterData
    {

        NpcStatusData.PlayerTypeE characterType;
        bool open;

        public SaveGameCharacterData(NpcStatusData.PlayerTypeE type)
        {
            characterType = type;
            open = false;
        }

        public void OpenCharacter()
        {
            // Logs on every call, including repeat calls on a character that is already open.
            Debug.Log("OpenCharacter="+characterType);
            open = true;
        }

        public NpcStatusData.PlayerTypeE CharacterType
        {
            get { return characterType; }
        }

        public bool IsOpen
        {
            get { return open; }
        }
    }
}
