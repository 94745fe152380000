/*
 * Drives a board screen that lays out level pins, a skin list, score and time readouts and an
 * info-sign strip, and switches between level selection and skin selection. BoardSceeen looks up
 * its child objects by name once in InitChilds and caches them in fields that every later method
 * relies on. Each OnShow reveals pins up to the saved current level, shows the level and workshop
 * menus, and registers a per-frame check that keeps the skin title in step with the items menu.
 * OnHide and DisableItemsContainer undo the skin-selection state, and FlyerOnBoard pairs a level
 * number with a flyer object and its enabled and disabled children.
 */
namespace App.View.Interface
{
    using Assets.Scripts.Controllers.Game;
    using Assets.Scripts.Controllers.Game.SaveGame;
    using Assets.Scripts.Core;
    using Holoville.HOTween;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using View.Screens;
    using Assets.Scripts.View.Menu;
    using GameObjectManager = Assets.Scripts.Core.GameObjectManager;
    using FrameManager = Assets.Scripts.Core.FrameManager;

    /// <summary>
    /// Screen component whose InitChilds must run before any show, hide or update call, because
    /// those methods use the objects it caches.
    /// </summary>
    public class BoardSceeen : ScreenComponent
    {
        public BoardItemsMenu boardItemsMenu = new BoardItemsMenu();
        public BoardLevelsMenu boardLevelsMenu = new BoardLevelsMenu();
        public BoardWorkshopMenu boardWorkshopMenu = new BoardWorkshopMenu();

        /// <summary>
        /// Upper bound of the pin lookup loop, so pins 2 to 14 are looked up by name.
        /// </summary>
        private const int MAX_LEVEL_COUN = 15;
        private GameObject FlyersContainer;
        private GameObject PinsContainer;
        /// <summary>
        /// Searched by GetFlyerOnBoard and filled by nothing else in this class.
        /// </summary>
        private List<FlyerOnBoard> flyerList = new List<FlyerOnBoard>();
        /// <summary>
        /// Pin objects keyed by level number, with pin 1 stored without a null check.
        /// </summary>
        private Dictionary<int, GameObject> pins = new Dictionary<int, GameObject>();
        /// <summary>
        /// Clipped pin sprites keyed by level number; only levels 2 to 14 can appear, since the
        /// lookup loop starts at 2.
        /// </summary>
        private Dictionary<int, tk2dClippedSprite> pinsClipped = new Dictionary<int, tk2dClippedSprite>();
        public GameObject itemsContainer;
        private TKText ItemsTitle;
        private TKText ItemsTitleShadow;
        /// <summary>
        /// Last skin description written to the title; resetting it to empty makes the next
        /// per-frame check rewrite the title.
        /// </summary>
        private string currentItemName = string.Empty;
        private TKText scoreTitle;
        private TKText scoreValue;
        private TKText timeTitle;
        private TKText timeValue;
        private InfoSignsController infoSignController;
        private bool initFlyers = false;

        public BoardSceeen()
            : base(string.Empty, 200)
        {
        }

        public override void PreInit()
        {
            SetBundlPrefab("screen", "BoardScreen");
        }

        protected override void InitChilds()
        {            
            // The three menus are initialised with one shared value and the info signs with
            // another before any of them is shown.
            this.boardItemsMenu.Init(199);
            this.boardLevelsMenu.Init(199);
            this.boardWorkshopMenu.Init(199);

            infoSignController = new InfoSignsController(true, true, true);
            infoSignController.Init(198);
            infoSignController.SetParent(this._clip);
            infoSignController.SetZIndex(-1);

            FlyersContainer = GameObjectManager.GOManager.GetChildByName(this._clip, "FlyersContainer");
            PinsContainer = GameObjectManager.GOManager.GetChildByName(this._clip, "PinsContainer");
            // Pin 1 is stored as found and left active, while pins from 2 up are hidden until
            // InitPins reveals them.
            pins.Add(1, GameObjectManager.GOManager.GetChildByName(PinsContainer, "Pin1"));
            for (int i = 2; i < MAX_LEVEL_COUN; i++)
            {
                var pin = GameObjectManager.GOManager.GetChildByName(PinsContainer, "Pin" + i);
                var pinClipped = GameObjectManager.GOManager.GetChildByName(PinsContainer, "Pin" + i + "clipped");
                if (pin != null)
                {
                    pins.Add(i, pin);
                    pin.SetActive(false);
                }
                // A clipped sprite is optional for each level and is cached and hidden only when
                // its object exists.
                if(pinClipped!=null)
                {
                    var clipedSprite = pinClipped.GetComponent<tk2dClippedSprite>();
                    pinsClipped.Add(i, clipedSprite);                    
                    clipedSprite.gameObject.SetActive(false);
                }
            }            

            itemsContainer = GameObjectManager.GOManager.GetChildByName(this._clip, "ItemsContainer");
            GameObject itemNameContainer = GameObjectManager.GOManager.GetChildByName(itemsContainer, "ItemNameContainer");
            // These two texts sit under ItemNameContainer and stay in fields so ChangeItemName can
            // rewrite them.
            ItemsTitle = new TKText(GameObjectManager.GOManager.GetChildByName(itemNameContainer, "ItemsTitle"));
            ItemsTitleShadow = new TKText(GameObjectManager.GOManager.GetChildByName(itemNameContainer, "ItemsTitleShadow"));

            GameObject titleContainer = GameObjectManager.GOManager.GetChildByName(itemsContainer, "TitleContainer");
            // A second ItemsTitle pair under TitleContainer is kept only locally and is set once
            // to the localized "Skins" heading.
            var itemsTitle = new TKText(GameObjectManager.GOManager.GetChildByName(titleContainer, "ItemsTitle"));
            var itemsTitleShadow = new TKText(GameObjectManager.GOManager.GetChildByName(titleContainer, "ItemsTitleShadow"));
            // The skin list starts hidden and is opened only by SelectItemsMenu.
            itemsContainer.SetActive(false);
            
            var titleTxt = Assets.Scripts.Core.Localization.Lang.Transl("Skins").ToUpper();
            itemsTitle.SetText(titleTxt);
            itemsTitleShadow.SetText(titleTxt);

            GameObject scoreContainer = GameObjectManager.GOManager.GetChildByName(this._clip, "ScoreContainer");
            GameObject scoreTextContainer = GameObjectManager.GOManager.GetChildByName(scoreContainer, "ScoreTextContainer");
            scoreTitle = new TKText(GameObjectManager.GOManager.GetChildByName(scoreTextContainer, "Title"));
            scoreValue = new TKText(GameObjectManager.GOManager.GetChildByName(scoreTextContainer, "Value"));
            scoreTitle.SetText(Assets.Scripts.Core.Localization.Lang.Transl("score").ToUpper());
            scoreValue.SetText("0");

            GameObject timeTextContainer = GameObjectManager.GOManager.GetChildByName(scoreContainer, "TimeTextContainer");
            timeTitle = new TKText(GameObjectManager.GOManager.GetChildByName(timeTextContainer, "Title"));
            timeValue = new TKText(GameObjectManager.GOManager.GetChildByName(timeTextContainer, "Value"));
            timeTitle.SetText(Assets.Scripts.Core.Localization.Lang.Transl("time").ToUpper());
            timeValue.SetText("00:00:00");

            InitFlyers();
        }

        public void InitFlyers()
        {
        }

        public void UpdateFlyers()
        {
        }

        /// <summary>
        /// Linear search that returns the first flyer whose level number matches, or null when none
        /// does.
        /// </summary>
        public FlyerOnBoard GetFlyerOnBoard(int levelNum)
        {
            foreach (var f in flyerList)
            {
                if (f.levelNumber == levelNum) return f;
            }
            return null;
        }

        protected override void DestructChilds()
        {
        }

        public override void OnCompleteShow()
        {
            base.OnCompleteShow();
        }

        /// <summary>
        /// Pins are revealed on every show, so they reflect the saved level at that moment.
        /// </summary>
        protected override void OnShow()
        {
            InitFlyers();
            InitPins();
            UpdateFlyers();
            boardLevelsMenu.Show();
            boardWorkshopMenu.Show();
            infoSignController.Show();            
            infoSignController.SetChangeButtonText(Assets.Scripts.Core.Localization.Lang.Transl("SELECT LEVEL").ToUpper());
            var itemName = Assets.Scripts.Core.Localization.Lang.Transl("select skin").ToUpper();
            // The title starts as the "select skin" prompt, but the per-frame check registered
            // below replaces it with the item description on the first frame where the two differ.
            this.ChangeItemName(itemName);
            // Registered here and removed in OnHide, so the check runs only while the screen is
            // shown.
            FrameManager.FrameCreator.AddNormal(CheckCurrentItemName);
        }

        protected override void OnHide()
        {
            this.itemsContainer.SetActive(false);
            boardItemsMenu.Hide();
            boardLevelsMenu.Hide();
            boardWorkshopMenu.Hide();
            MenuInputManager.Instance.SetMenuContext(null);
            FrameManager.FrameCreator.RemoveNormal(CheckCurrentItemName);
            // Cleared so the title is refreshed on the next show.
            this.currentItemName = string.Empty;
        }

        /// <summary>
        /// Resumes play by clearing the menu input context, hiding the pause screen and unpausing
        /// the game controller.
        /// </summary>
        public void Continue()
        {
            MenuInputManager.Instance.SetMenuContext(null);
            Gui.GamePauseScrn.Hide();
            GameController.Instance.Paused = false;
        }

        /// <summary>
        /// Runs every frame while shown and calls ChangeItemName only when the description changes,
        /// so the text objects are not rewritten each frame.
        /// </summary>
        public void CheckCurrentItemName()
        {
            var itemName = this.boardItemsMenu.GetDescritionFromPlayerType();
            if (!this.currentItemName.Equals(itemName))
            {
                this.currentItemName = itemName;
                this.ChangeItemName(this.currentItemName);
            }
        }

        /// <summary>
        /// The title and its shadow always get the same string so they stay aligned.
        /// </summary>
        public void ChangeItemName(string name)
        {
            this.ItemsTitle.SetText(name);
            this.ItemsTitleShadow.SetText(name);
        }

        public void SelectItemsMenu()
        {
            Debug.Log("SelectItemsMenu");
            // The list is shown and refreshed before the first active entry is selected, and input
            // is then routed to the items menu.
            this.itemsContainer.SetActive(true);
            boardItemsMenu.Show();
            boardItemsMenu.UpdateItemsMenu();
            boardItemsMenu.SelectFirstActive();
            MenuInputManager.Instance.SetMenuContext(boardItemsMenu);
            boardItemsMenu.SelectFirstActive();

            this.infoSignController.SetChangeButtonText(Assets.Scripts.Core.Localization.Lang.Transl("SELECT SKIN").ToUpper());
            this.boardWorkshopMenu.ShowPlayBtn();
        }

        /// <summary>
        /// Pins are only switched on here, never off, so a pin revealed on an earlier show stays
        /// active.
        /// </summary>
        private void InitPins()
        {
            var currentLevelNum = SaveGameController.Instance.GetSaveGameData().CurrentLevelNum;
            foreach(var num in pins.Keys)
            {
                // For example, with current level 3, pins 1, 2 and 3 become active.
                if(num<=currentLevelNum)
                {
                    pins[num].SetActive(true);
                }
            }
                       
            foreach(var num in pinsClipped.Keys)
            {
                // Clipped sprites for levels already passed are shown at full width with no
                // animation.
                if (num > 1 && num < currentLevelNum)
                {
                    pinsClipped[num].gameObject.SetActive(true);
                    pinsClipped[num].ClipRect = new Rect(0, 0, 1, 1);
                }
                // The current level's clipped sprite starts with zero width and grows to full
                // width over 0.3 seconds after a one-second delay. With current level 3, sprite 2
                // is shown full and sprite 3 animates.
                if (num > 1 && num == currentLevelNum)
                {
                    pinsClipped[num].gameObject.SetActive(true);
                    pinsClipped[num].ClipRect = new Rect(0, 0, 0, 1);
                    HOTween.To(pinsClipped[num], 0.3f, new TweenParms().Prop("ClipRect", new Rect(0,0,1,1), true).Ease(EaseType.EaseInOutSine).Delay(1f));
                }
            }

        }

        /// <summary>
        /// The score is written as plain digits, and the time argument is divided by 60 before
        /// being split into hours, minutes and seconds.
        /// </summary>
        public void UpdateScoreAndTime(int score, int time)
        {            
            scoreValue.SetText(score.ToString().ToUpper());

            // For example, 7380 becomes 123, which splits into 0 hours, 2 minutes and 3 seconds
            // and is shown as "00:02:03".
            double timeDouble = time/60f;
            var hours = Math.Floor(timeDouble / 3600);
            var mins = Math.Floor((timeDouble - hours * 3600) / 60);
            var seci = timeDouble - hours * 3600 - mins * 60;
            int h = (int)hours;
            int m = (int)mins;
            int s = (int)seci;
            var hoursStr = h.ToString();
            var minutesStr = m.ToString();
            var secondsStr = s.ToString();
            // Single-digit parts get a leading zero, keeping the two-digit layout of the initial
            // "00:00:00".
            if (hours < 10) 
            hoursStr = "0" + h;
            if (mins < 10) 
            minutesStr = "0" + m;
            if (seci < 10) 
            secondsStr = "0" + s;
            var timeStr = hoursStr + ":" + minutesStr + ":" + secondsStr;
            timeValue.SetText(timeStr.ToUpper());
        }

        /// <summary>
        /// Returns from skin selection to level selection by hiding the list, resetting the cached
        /// name, restoring the "SELECT LEVEL" sign text and hiding the play button.
        /// </summary>
        public void DisableItemsContainer()
        {
            this.itemsContainer.SetActive(false);
            boardItemsMenu.Hide();
            this.currentItemName = string.Empty;

            this.infoSignController.SetChangeButtonText(Assets.Scripts.Core.Localization.Lang.Transl("SELECT LEVEL").ToUpper());
            this.boardWorkshopMenu.HidePlayBtn();
        }

        public void PlayCurrentInputSignAnimation()
        {
            this.infoSignController.UpdatePlayAnimation();
        }


    }


    /// <summary>
    /// Holds a level number, its flyer object and that object's "Enabled" and "Disabled" children,
    /// which are looked up once in the constructor.
    /// </summary>
    public class FlyerOnBoard
    {
        public int levelNumber;
        public GameObject flyer;
        public GameObject enabled;
        public GameObject disabled;

        public FlyerOnBoard(int num, GameObject go)
        {
            levelNumber = num;
            flyer = go;

            enabled = GameObjectManager.GOManager.GetChildByName(flyer, "Enabled");
            disabled = GameObjectManager.GOManager.GetChildByName(flyer, "Disabled");
        }
    }
}
