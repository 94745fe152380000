/*
 * Holds the key bindings as two lists of KeyActionMapping, one for gameplay and one for menus. It
 * also passes fired actions on to its registered observers. CreateNew builds the default bindings
 * from the key fields, and each mapping gets a callback to one of the private methods SetAxis,
 * AddAction or ControllMenu. Those methods fan the event out to every observer as an axis, action
 * or menu update. The class is marked Serializable so KeyboardInputMapper can save and load it
 * whole with BinaryFormatter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


using System.Collections.Generic;


using UnityEngine;

using System.Collections.Generic;



using System.Collections.Generic;


using UnityEngine;
using System;


namespace Assets.Scripts.Controllers.Engine
{
    [Serializable()]
    public class KeyboardInputMapperData : IObservable
    {
        /// <summary>
        /// The default keys are used only when CreateNew builds the lists. Changing a field does
        /// not affect mappings that already exist or were loaded. Alt fields with no initializer
        /// hold KeyCode.None.
        /// </summary>
        private KeyCode WalkUpKey = KeyCode.W;
        private KeyCode WalkUpAltKey = KeyCode.UpArrow;
        private KeyCode WalkDownKey = KeyCode.S;
        private KeyCode WalkDownAltKey = KeyCode.DownArrow;
        private KeyCode WalkLeftKey = KeyCode.A;
        private KeyCode WalkLeftAltKey = KeyCode.LeftArrow;
        private KeyCode WalkRightKey = KeyCode.D;
        private KeyCode WalkRightAltKey = KeyCode.RightArrow;
        private KeyCode AttackKey = KeyCode.E;
        private KeyCode AttackAltKey;
        private KeyCode PickBodyKey = KeyCode.R;
        private KeyCode PickBodyAltKey;
        private KeyCode DanceKey = KeyCode.Q;
        private KeyCode DanceAltKey;
        private KeyCode SprintKey = KeyCode.LeftShift;
        private KeyCode SprintAltKey = KeyCode.RightShift;
        private KeyCode UseEnvironmentKey = KeyCode.Space;
        private KeyCode UseEnvironmentAltKey;
        private KeyCode UseItemKey = KeyCode.F;
        private KeyCode UseItemAltKey;
        private KeyCode ShowSuspectKey = KeyCode.LeftControl;
        private KeyCode ShowSuspectAltKey = KeyCode.RightControl;
        private KeyCode MenuSelectKey = KeyCode.Return;
        private KeyCode MenuSelectAltKey = KeyCode.F;
        private KeyCode MenuSelectAdditionKey = KeyCode.Q;
        private KeyCode MenuSelectAdditionAltKey;
 
        /// <summary>
        /// Both lists are empty after construction until CreateNew fills them or deserialization
        /// replaces the object.
        /// </summary>
        private List<KeyActionMapping> ingameKeyActionMappingList = new List<KeyActionMapping>();
        private List<KeyActionMapping> menuKeyActionMappingList = new List<KeyActionMapping>();

        /// <summary>
        /// Not excluded from serialization, so every registered observer is part of the saved
        /// object graph.
        /// </summary>
        private List<IObserver> observerList = new List<IObserver>();

      

        public KeyboardInputMapperData()
        {
        }

        /// <summary>
        /// Appends rather than replaces, so calling it on filled lists duplicates every mapping.
        /// ResetToDefault clears first for that reason. The menu entries reuse the walk key fields,
        /// while MenuBack is fixed to Escape and Backspace.
        /// </summary>
        public void CreateNew()
        {
            ingameKeyActionMappingList.Add(new KeyActionMapping(GameEventE.WalkUp, WalkUpKey, WalkUpAltKey, SetAxis, true));
            ingameKeyActionMappingList.Add(new KeyActionMapping(GameEventE.WalkDown, WalkDownKey, WalkDownAltKey, SetAxis, true));
            ingameKeyActionMappingList.Add(new KeyActionMapping(GameEventE.WalkLeft, WalkLeftKey, WalkLeftAltKey, SetAxis, true));
            ingameKeyActionMappingList.Add(new KeyActionMapping(GameEventE.WalkRight, WalkRightKey, WalkRightAltKey, SetAxis, true));
            ingameKeyActionMappingList.Add(new KeyActionMapping(GameEventE.Dance, DanceKey, DanceAltKey, AddAction, true));
            ingameKeyActionMappingList.Add(new KeyActionMapping(GameEventE.Sprint, SprintKey, SprintAltKey, AddAction, true));
            ingameKeyActionMappingList.Add(new KeyActionMapping(GameEventE.ShowSuspect, ShowSuspectKey, ShowSuspectAltKey, AddAction, true));
            ingameKeyActionMappingList.Add(new KeyActionMapping(GameEventE.PickBody, PickBodyKey, PickBodyAltKey, AddAction, true));
            ingameKeyActionMappingList.Add(new KeyActionMapping(GameEventE.Attack, AttackKey, AttackAltKey, AddAction, false));
            ingameKeyActionMappingList.Add(new KeyActionMapping(GameEventE.UseEnvironment, UseEnvironmentKey, UseEnvironmentAltKey, AddAction, false));
            ingameKeyActionMappingList.Add(new KeyActionMapping(GameEventE.UseItem, UseItemKey, UseItemAltKey, AddAction, false));

            menuKeyActionMappingList.Add(new KeyActionMapping(GameEventE.MenuUp, WalkUpKey, WalkUpAltKey, ControllMenu, true));
            menuKeyActionMappingList.Add(new KeyActionMapping(GameEventE.MenuDown, WalkDownKey, WalkDownAltKey, ControllMenu, true));
            menuKeyActionMappingList.Add(new KeyActionMapping(GameEventE.MenuLeft, WalkLeftKey, WalkLeftAltKey, ControllMenu, true));
            menuKeyActionMappingList.Add(new KeyActionMapping(GameEventE.MenuRight, WalkRightKey, WalkRightAltKey, ControllMenu, true));
            menuKeyActionMappingList.Add(new KeyActionMapping(GameEventE.MenuSelect, MenuSelectKey, MenuSelectAltKey, ControllMenu, false));
            menuKeyActionMappingList.Add(new KeyActionMapping(GameEventE.MenuSelectAlt, MenuSelectAdditionKey, MenuSelectAdditionAltKey, ControllMenu, false));
            menuKeyActionMappingList.Add(new KeyActionMapping(GameEventE.MenuBack, KeyCode.Escape, KeyCode.Backspace, ControllMenu, false));

        }

        /// <summary>
        /// Returns the live list, so changes made to its mappings change these bindings directly.
        /// </summary>
        public List<KeyActionMapping> GetIngameKeyActionMappingList()
        {
            return ingameKeyActionMappingList;
        }

        public List<KeyActionMapping> GetMenuKeyActionMappingList()
        {
            return menuKeyActionMappingList;
        }

        /// <summary>
        /// Callback for walk mappings; passes the event to every observer's UpdateAxis.
        /// </summary>
        private void SetAxis(GameEventE action)
        {
            foreach (IObserver observer in observerList)
            {
                observer.UpdateAxis(action);
            }
        }

        /// <summary>
        /// Callback for in-game action mappings; each observer gets UpdateActions.
        /// </summary>
        private void AddAction(GameEventE action)
        {
            foreach (IObserver observer in observerList)
            {
                observer.UpdateActions(action);
            }
        }

        /// <summary>
        /// Callback for all menu mappings; each observer gets UpdateMenus.
        /// </summary>
        private void ControllMenu(GameEventE action)
        {
            foreach (IObserver observer in observerList)
            {
                observer.UpdateMenus(action);
            }
        }

        public void notifyObserver()
        {
            foreach (IObserver observer in observerList)
            {
                observer.updateObserver();
            }
        }

        public void registerObserver(IObserver o)
        {
            observerList.Add(o);
        }

        public void removeObserver(IObserver o)
        {
            observerList.Remove(o);
        }

        /// <summary>
        /// Selects which of a mapping's two key slots a rebind or lookup uses. None is rejected by
        /// the rebinding code.
        /// </summary>
        public enum KeyboardInputKeyE
        {
            None,
            Main,
            Alt
        }
        
        public void ResetToDefault()
        {
            ingameKeyActionMappingList.Clear();
            menuKeyActionMappingList.Clear();
            CreateNew();
        }
    }


    
}
