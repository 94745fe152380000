/*
 * Lets the player pick a character before starting either a campaign level or a workshop item
 * chosen in the board workshop menu. CreateButtons builds eight buttons once: a hidden forward and
 * back pair at indices 0 and 1, then six character buttons at 2 to 7. itemList maps those
 * character buttons to player types, and description maps each type to translated text. On every
 * show, UpdateItemsMenu enables characters from the save data, with special rules for level
 * numbers 6 and 21. OnClickStart reads the selected button through GetItemFromActiveMenu, stores
 * the result as the current player type, and then either queues workshop loading steps on
 * taskManager or starts the game directly.
 */
using App.Core.ButtonsManager;
using App.View.Interface;
using static App.View.Interface.WorkshopMainScreen;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Npc;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Core.Localization;

namespace Assets.Scripts.View.Menu
{
    public class BoardItemsMenu : MenuContext
    {
        /// <summary>
        /// Keys are button indices in _menuButtons, so index 2 selects Common and 7 selects
        /// Hellsing; indices 0 and 1 have no entry.
        /// </summary>
        private Dictionary<int, NpcStatusData.PlayerTypeE> itemList = new Dictionary<int, NpcStatusData.PlayerTypeE>();

        /// <summary>
        /// Filled once in CreateButtons and read by GetDescritionFromPlayerType, so every type in
        /// itemList needs an entry here.
        /// </summary>
        private Dictionary<NpcStatusData.PlayerTypeE, string> description =
            new Dictionary<NpcStatusData.PlayerTypeE, string>();

        /// <summary>
        /// Holds the steps that OnClickStart queues to start a workshop level, kept in the order
        /// they are added.
        /// </summary>
        private TaskExecutor taskManager = new TaskExecutor();

        public BoardItemsMenu()
        {

        }

        public override void PreInit()
        {
            SetBundlPrefab("menu", "BoardItemsMenu");
        }

        protected override void CreateButtons()
        {
            GestureButton btn;
            
            // The forward button and all six character buttons call OnClickStart; the character
            // comes from whichever button is selected, not from the callback.
            btn = new GestureButton(_menuButtonsGO[0], OnClickStart);
            _menuButtons.Add(btn);
            // Forward and back are kept in _forvardButton and _backButton but hidden, leaving only
            // the character buttons visible.
            btn.Visible = false;
            _forvardButton = btn;
            
            btn = new GestureButton(_menuButtonsGO[1], OnClickBack);
            _menuButtons.Add(btn);
            btn.Visible = false;
            _backButton = btn;

            btn = new GestureButton(_menuButtonsGO[2], OnClickStart);
            _menuButtons.Add(btn);

            btn = new GestureButton(_menuButtonsGO[3], OnClickStart);
            _menuButtons.Add(btn);

            btn = new GestureButton(_menuButtonsGO[4], OnClickStart);
            _menuButtons.Add(btn);

            btn = new GestureButton(_menuButtonsGO[5], OnClickStart);
            _menuButtons.Add(btn);

            btn = new GestureButton(_menuButtonsGO[6], OnClickStart);
            _menuButtons.Add(btn);

            btn = new GestureButton(_menuButtonsGO[7], OnClickStart);
            _menuButtons.Add(btn);
            

            // Set here as well, so OnShow calls CreateButtons only once; a second call would throw
            // on the duplicate dictionary keys added below.
            buttonsCreated = true;

            // Key i matches _menuButtons[i], the button created from _menuButtonsGO[i] above.
            itemList.Add(2, NpcStatusData.PlayerTypeE.Common);
            itemList.Add(3, NpcStatusData.PlayerTypeE.Policeman);
            itemList.Add(4, NpcStatusData.PlayerTypeE.Ninja);
            itemList.Add(5, NpcStatusData.PlayerTypeE.Girl);
            itemList.Add(6, NpcStatusData.PlayerTypeE.Woodman);
            itemList.Add(7, NpcStatusData.PlayerTypeE.Hellsing);
            
            description.Add(NpcStatusData.PlayerTypeE.Common, Lang.Transl("a guy trying to get some sleep").ToUpper());
            description.Add(NpcStatusData.PlayerTypeE.Policeman, Lang.Transl("bears dead body without suspicion, can't use traps").ToUpper());
            description.Add(NpcStatusData.PlayerTypeE.Ninja, Lang.Transl("shouldn't be seen, has stealth ability and smoke grenade").ToUpper());
            description.Add(NpcStatusData.PlayerTypeE.Girl, Lang.Transl("should kick and kill").ToUpper());
            description.Add(NpcStatusData.PlayerTypeE.Woodman, Lang.Transl("may start massacre").ToUpper());
            description.Add(NpcStatusData.PlayerTypeE.Hellsing, Lang.Transl("tends to cease dreadful things").ToUpper());
            
            SetHorisontalMenu();
        }

        protected override void OnShow()
        {
            if (!buttonsCreated)
            {
                CreateButtons();
            }
            // Runs on every show, so button availability follows the current save data.
            UpdateItemsMenu();
            SelectFirstActive();
        }

        public void UpdateItemsMenu()
        {

            var saveGameData = SaveGameController.Instance.GetSaveGameData();
            // Common starts enabled; the other characters follow their unlock state in the save
            // data, looked up through itemList.
            _menuButtons[2].SetActivate(true);
            _menuButtons[3].SetActivate(saveGameData.IsOpenCharacter(itemList[3]));
            _menuButtons[4].SetActivate(saveGameData.IsOpenCharacter(itemList[4]));
            _menuButtons[5].SetActivate(saveGameData.IsOpenCharacter(itemList[5]));
            _menuButtons[6].SetActivate(saveGameData.IsOpenCharacter(itemList[6]));
            _menuButtons[7].SetActivate(saveGameData.IsOpenCharacter(itemList[7]));

            Debug.Log("saveGameData.IsOpenCharacter(itemList[7]) " + saveGameData.IsOpenCharacter(itemList[7]));
            // On level number 6 the choice is forced until DevLv010Bus is open: with that level
            // closed, only button 5 (Girl) is enabled. Once it is open, Girl is enabled in
            // addition to whatever is unlocked.
            if (saveGameData.CurrentLevelNum == 6)
            {
                if (!saveGameData.IsLevelOpen(LevelManager.Levels.DevLv010Bus))
                {
                    _menuButtons[2].SetActivate(false);
                    _menuButtons[3].SetActivate(false);
                    _menuButtons[4].SetActivate(false);
                    _menuButtons[5].SetActivate(true);
                    _menuButtons[6].SetActivate(false);
                    _menuButtons[7].SetActivate(false);
                }
                else if (saveGameData.IsLevelOpen(LevelManager.Levels.DevLv010Bus))
                {
                    _menuButtons[5].SetActivate(true);
                }
            }

            // Level data for 21 may be missing, which the null check below handles.
            SaveGameLevelData levelDataHellsing = saveGameData.FindLevelData(21);
            // Level 21 allows only Hellsing, button 7. On other levels Hellsing is also enabled
            // once level 21 has been completed with that character, even if it is not unlocked as
            // a character.
            if (saveGameData.CurrentLevelNum == 21)
            {
                Debug.Log("set active tru");
                _menuButtons[2].SetActivate(false);
                _menuButtons[3].SetActivate(false);
                _menuButtons[4].SetActivate(false);
                _menuButtons[5].SetActivate(false);
                _menuButtons[6].SetActivate(false);
                _menuButtons[7].SetActivate(true);
            }
            else if (levelDataHellsing != null && levelDataHellsing.CompletedWithCharacter.Contains(NpcStatusData.PlayerTypeE.Hellsing))
            {
                _menuButtons[7].SetActivate(true);
            }
        }

        public void OnClickStart()
        {
            // Stored before branching, so the Hellsing check below reads the choice just made.
            GameController.CurrentPlayerType = GetItemFromActiveMenu();            
            AudioController.Instance.FadeOutChannel(AudioController.Instance.M_MAIN_MENU);

            // A non-null currentItem means a workshop item was chosen, and that takes precedence
            // over a campaign start.
            if (App.View.Gui.BoardScrn.boardWorkshopMenu.currentItem != null)
            {
                var target = App.View.Gui.BoardScrn.boardWorkshopMenu.currentItem;
                
                // An item already subscribed loads directly; otherwise it is subscribed first, and
                // the queued steps wait on its path before loading.
                if (WorkshopContentController.GetIfSubscribedItem( target.workshopItem ))
                {                    
                    taskManager.AddInstantTask(new TaskAction(() =>
                        {
                            App.View.Gui.BoardScrn.boardWorkshopMenu.SetActive(false);
                            App.View.Gui.ConsoleScreen.ShowConsole("LOADING");
                            App.View.Gui.Shadow.ShowServerShadow();

                        }));  
                    
                    taskManager.Pause(15); //wait screen switching;
                    
                    taskManager.AddInstantTask(new TaskAction(() =>
                    {
                        // In this branch the console is hidden before the level starts, while the
                        // unsubscribed branch hides it after starting.
                        App.View.Gui.ConsoleScreen.HideAndReturn();
                    }));
                              
                    taskManager.AddInstantTask(new TaskAction(() =>
                    {
                        App.View.Gui.WorkshopMainScrn.StartWorkshopLevel(target.workshopItem);
                    }));

                    taskManager.AddInstantTask(new TaskAction(() =>
                    {       
                        App.View.Gui.BoardScrn.boardWorkshopMenu.Hide();                 
                    }));  
                    
                }
                else
                {
                    Debug.Log("Starting");
                    if (target.subscribeToggle != null)
                    {
                        // Turns on the item's subscribe toggle so the screen matches the
                        // subscription made in the queued step.
                        target.subscribeToggle.value = true;
                    }

                    taskManager.AddInstantTask(new TaskAction(() =>
                    {
                        target.SubscribeItem(false);

                        App.View.Gui.BoardScrn.boardWorkshopMenu.SetActive(false);
                        App.View.Gui.Shadow.ShowServerShadow();

                    })); 
                    
                    taskManager.Pause(15); //wait screen switching;
                    
                    // Queued as a condition on itemPath ahead of the loading steps, because
                    // StartWorkshopLevel needs the subscribed item's path.
                    taskManager.AddTask(new TaskFunction(() =>
                    {
                        return ( target.workshopItem.itemPath != string.Empty );
                    }));

                    taskManager.AddInstantTask(new TaskAction(() =>
                    {
                        App.View.Gui.ConsoleScreen.ShowConsole("LOADING");
                    }));
                              
                    taskManager.AddInstantTask(new TaskAction(() =>
                    {
                        Debug.Log("StartLevel");
                        App.View.Gui.WorkshopMainScrn.StartWorkshopLevel(target.workshopItem);
                    }));

                    taskManager.AddInstantTask(new TaskAction(() =>
                    {
                        App.View.Gui.ConsoleScreen.HideAndReturn();       
                        App.View.Gui.BoardScrn.boardWorkshopMenu.Hide();                 
                    }));              
                }  
            }
            else if (GameController.CurrentPlayerType == NpcStatusData.PlayerTypeE.Hellsing && SaveGameController.Instance.GetSaveGameData().CurrentLevelNum == 21)
            {
                MenuInputManager.Instance.SetMenuContext(null);
                App.View.Gui.BoardScrn.boardWorkshopMenu.CleanBoardWorkshopMenu();
                GameStartController.Instance.StartHelsingLevel();
            }
            else
            {
                // Any other campaign start hides the workshop board and switches to the game
                // screen.
                App.View.Gui.BoardScrn.boardWorkshopMenu.SetActive(false);
                App.View.Gui.ShowScreen(App.View.Gui.ScreenType.GameScreen);
            }
        }

        private void OnClickBack()
        {
            // Back always hides this menu. If the workshop panel is showing, that panel reads raw
            // input; otherwise menu input returns to the board levels menu.
            if (App.View.Gui.BoardScrn.boardWorkshopMenu.IsShowPanel())
            {
                App.View.Gui.BoardScrn.boardWorkshopMenu.ReadRawInput();
                
            }
            else
            {
                MenuInputManager.Instance.SetMenuContext(App.View.Gui.BoardScrn.boardLevelsMenu);                
            }
            
            App.View.Gui.BoardScrn.DisableItemsContainer();
            Hide();
        }

        /// <summary>
        /// Returns the type mapped to the first selected button's index; for example, selecting
        /// button 4 returns Ninja. With no selection key stays 0, and indices 0 and 1 have no
        /// entry, so those cases fall back to Common.
        /// </summary>
        public NpcStatusData.PlayerTypeE GetItemFromActiveMenu()
        {
            int key = 0;
            int i = 0;
            foreach (var button in _menuButtons)
            {
                if (button.Selected)
                {
                    key = i;
                    break;
                }
                i++;
            }

            if (itemList.ContainsKey(key))
            {
                return itemList[key];
            }

            return NpcStatusData.PlayerTypeE.Common;
        }

        /// <summary>
        /// Uses the same selection lookup; the indexer would throw for a type missing from
        /// description, but every type in itemList has an entry.
        /// </summary>
        public string GetDescritionFromPlayerType()
        {
            return description[GetItemFromActiveMenu()];
        }
    }
}
