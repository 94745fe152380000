/*
 * Base for list-style menus. It gathers up to 26 child objects named Button0 to Button25 under
 * Menu/Buttons, and subclasses wrap some of them as GestureButtons in CreateButtons. It then
 * drives step-by-step selection over those buttons. The current selection lives in
 * activeButtonIndex, which indexes _menuButtons; SelectNextButton and SelectPrevButton move it and
 * skip buttons that are not CanBeActive, Visible and Active. InitChilds registers UpdateState as a
 * per-frame callback, and DestructChilds removes it and nulls the button lists, so InitChilds must
 * run again before any selection method is used.
 */
using UnityEngine;
using App.Core.ButtonsManager;
using System.Collections.Generic;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.View.Menu;
using Assets.Scripts.Core.Localization;
using App.View.Screens;
using App.Core;

namespace App.View.Interface
{
    public class MenuContext : ScreenComponent
    {
        /// <summary>
        /// Set by subclasses once their GestureButtons exist, so a later OnShow does not append a
        /// second set.
        /// </summary>
        protected bool buttonsCreated = false;
        /// <summary>
        /// Button objects found by InitChilds, in name order with missing names skipped; subclasses
        /// build GestureButtons on these by position.
        /// </summary>
        protected List<GameObject> _menuButtonsGO = new List<GameObject>();
        /// <summary>
        /// Wrapped buttons in the order subclasses add them; activeButtonIndex and every selection
        /// method index this list.
        /// </summary>
        protected List<GestureButton> _menuButtons = new List<GestureButton>();
        protected bool IsScrolable = false;
        protected int _menuButtonWidth = 0;
        /// <summary>
        /// Count of found button objects; UpdateMenu iterates it and the navigation methods use it
        /// as their upper bound.
        /// </summary>
        protected int _menuButtonsCount = 0;
        /// <summary>
        /// Position in _menuButtons of the currently hovered button.
        /// </summary>
        protected int activeButtonIndex = 0;
        protected int ScrollIndex = 0;
        /// <summary>
        /// Submenus whose buttons DeselectButtons clears along with this menu's own.
        /// </summary>
        protected List<SubmenuContext> _submenuList = new List<SubmenuContext>();
        protected GameObject _buttonsContainer = null;
        /// <summary>
        /// Returned by GetBackButton and the forward getters; each stays null unless a subclass
        /// assigns it.
        /// </summary>
        protected GestureButton _backButton = null;
        protected GestureButton _forvardButton = null;
        protected GestureButton _forvardButton2 = null;

		private bool visible = true;
		private bool isHorisontal = false;

        public MenuContext(): base(string.Empty, 0)
        {
        }

        /// <summary>A button on the menu's button of that index, labelled, green when selected.</summary>
        protected GestureButton AddButton(int index, string label, System.Action onClick)
        {
            // The index picks a found object from _menuButtonsGO, but the new button is appended
            // to _menuButtons, so its position there follows call order.
            GestureButton button = new GestureButton(_menuButtonsGO[index], onClick);
            button.SetLabel(Lang.Transl(label).ToUpper());
            button.SetLabelColors(Gui.GuiTextGreen, Gui.GuiTextBlue);
            _menuButtons.Add(button);
            return button;
        }

        /// <summary>The submenu takes the input, its buttons selected.</summary>
        protected void SelectSubmenu(SubmenuContext submenu)
        {
            // The input manager is pointed at the submenu before the submenu's buttons are
            // selected.
            MenuInputManager.Instance.SetSubmenuContext(submenu);
            submenu.SelectButtons();
        }

        protected override void InitChilds()
        {
			// Buttons live under the clip's Menu/Buttons child.
			GameObject Menu = GOManager.GetChildByName(_clip, "Menu");

            // The lists and count are rebuilt from scratch, which also restores them after
            // DestructChilds has nulled them.
            _menuButtonsGO = new List<GameObject>();
            _menuButtons = new List<GestureButton>();
            _menuButtonsCount = 0;
            _buttonsContainer = GOManager.GetChildByName(Menu, "Buttons");
            // Looks up Button0 to Button25. A missing name is skipped, so if Button0 and Button2
            // exist but Button1 does not, Button2 lands at index 1.
            for (int i = 0; i < 26; i++)
            {
                GameObject button = GOManager.GetChildByName(_buttonsContainer, "Button" + i);
                if (button == null)
                {
                    continue;
                }

                _menuButtonsGO.Add(button);
                _menuButtonsCount++;
            }
            // Subclass buttons are created only after the object list is filled, because they
            // index into it.
            CreateButtons();
            // UpdateState then runs every frame until DestructChilds removes it.
            FrameCreator.AddNormal(UpdateState, 0.0f);
        }
        protected virtual void CreateButtons()
        {
        }

        protected override void DestructChilds()
		{
			// The frame callback is removed first so UpdateState is not left running against the
			// lists nulled below.
			FrameCreator.RemoveNormal(UpdateState);
			UpdateMenu(true);
			_menuButtonsGO.Clear();
			_menuButtonsGO = null;
			_menuButtons.Clear();
			_menuButtons = null;
			_buttonsContainer = null;
        }

        /// <summary>
        /// Sets each of the _menuButtonsCount found objects active.
        /// </summary>
        protected void UpdateMenu(bool showAll = false)
        {
			List<bool> visibilityList = new List<bool>();
			for (int i = 0; i < _menuButtonsCount; i++)
            {
					visibilityList.Add(true);
            }
			int countVisible = 0;
            for (int i = 0; i < _menuButtonsCount; i++)
            {
				GOManager.SetActive(_menuButtonsGO[i], visibilityList[i]);
                countVisible += visibilityList[i] ? 1 : 0;
            }
        }

		protected override void OnHide()
		{
		}

        /// <summary>
        /// Moves the selection one step forward, calling itself again to skip buttons that are not
        /// CanBeActive, Visible and Active. For example, with four buttons, the selection at 1 and
        /// button 2 disabled, the index goes to 2, fails the check, recurses to 3 and hovers button
        /// 3. If the last button also fails, SelectLastActive picks the last usable one instead.
        /// </summary>
        public void SelectNextButton()
        {
            // Clearing first means only the newly hovered button ends up selected.
            DeselectButtons();


			// At the last index the index stays put, and the check below runs on that same button
			// again.
			if (activeButtonIndex < _menuButtonsCount - 1)
				activeButtonIndex++;
            if (_menuButtons[activeButtonIndex].CanBeActive && _menuButtons[activeButtonIndex].Visible && _menuButtons[activeButtonIndex].Active)
            {
                _menuButtons[activeButtonIndex].MouseOver();
                ScrollTo(activeButtonIndex);
				AudioController.Instance.PlayAudio(
                    AudioController.Instance.S_GUI_CLICK, 
                    AudioController.ChannelTypeE.Effects
                );
            }
            else
            {
                if (activeButtonIndex < _menuButtonsCount - 1)
                {
                    SelectNextButton();
                }
                else
                {
                    SelectLastActive();
                }
            }
        }

        /// <summary>
        /// Mirror of SelectNextButton. When it walks down to index 0 without finding a usable
        /// button, it falls back to SelectFirstActive.
        /// </summary>
        public void SelectPrevButton()
        {
            DeselectButtons();
            if (activeButtonIndex > 0)
            {
                activeButtonIndex--;
            }

            if (_menuButtons[activeButtonIndex].CanBeActive && _menuButtons[activeButtonIndex].Visible && _menuButtons[activeButtonIndex].Active)
            {
				_menuButtons[activeButtonIndex].MouseOver();
				ScrollTo(activeButtonIndex);
				AudioController.Instance.PlayAudio(
                    AudioController.Instance.S_GUI_CLICK, 
                    AudioController.ChannelTypeE.Effects
                );
            }
            else
            {
                if (activeButtonIndex > 0)
                {
                    SelectPrevButton();
                }
                else
                {
                    SelectFirstActive();
                }
            }
        }

        /// <summary>
        /// Only indices strictly inside the range are accepted. With seven buttons, 1 to 5 are
        /// stored, while 0 or 6 leave activeButtonIndex unchanged.
        /// </summary>
        public void UpdateActiveButtonIndex(int index)
        {
            if (index > 0 && index < _menuButtonsCount - 1)
            {
                activeButtonIndex = index;
            }
        }

        /// <summary>
        /// Returns the first Selected button in list order, or null when none is selected.
        /// </summary>
        public GestureButton GetSelectedButton()
        {
            foreach (GestureButton button in _menuButtons)
            {
                if (button.Selected)
                {
                    return button;
                }
            }
            return null;
        }

        /// <summary>
        /// Calls MouseOut on every button, deselects every submenu, and detaches the input manager
        /// from any submenu.
        /// </summary>
        public void DeselectButtons()
        {
			_menuButtons.ForEach(delegate(GestureButton e)
            {
                e.MouseOut();
			});
			_submenuList.ForEach(delegate(SubmenuContext e)
			{
				e.DeselectButtons();
			});
			MenuInputManager.Instance.SetSubmenuContext(null);
        }

        /// <summary>
        /// Hovers the first usable button and stores its index. If none qualifies, nothing is
        /// hovered and activeButtonIndex keeps its old value.
        /// </summary>
        public void SelectFirstActive()
        {
            DeselectButtons();
            int index = 0;
            bool selected = false;
            foreach (GestureButton button in _menuButtons)
            {
                if (button.CanBeActive && button.Visible)
                {
                    if (button.Active)
                    {
                        button.MouseOver();
                        selected = true;
                        break;
                    }
                }
                index++;
            }
            if (selected)
            {
                activeButtonIndex = index;
            }
        }

        /// <summary>
        /// Scans the whole list and keeps the last usable button. If none qualifies, no button is
        /// hovered and activeButtonIndex resets to 0.
        /// </summary>
        public void SelectLastActive()
        {
            DeselectButtons();
            int index = 0;
            GestureButton lastSelected = null;
            int lastSelectedIndex = 0;
            foreach (GestureButton button in _menuButtons)
            {
                if (button.CanBeActive && button.Visible)
                {
                    if (button.Active)
                    {
						lastSelected = button;
						lastSelectedIndex = index;
                    }
                }
                index++;
            }
            activeButtonIndex = lastSelectedIndex;
            if (lastSelected != null)
            {
                lastSelected.MouseOver();
            }
        }

        /// <summary>
        /// Per-frame check: when two or more buttons report Selected at once, DeselectButtons is
        /// called for all of them.
        /// </summary>
        public void UpdateState()
        {
            int countSelected = 0;
			_menuButtons.ForEach(delegate(GestureButton e) {
                if (e.Selected)
                {
                    countSelected++;
                }
            });
            if (countSelected > 1)
            {
                DeselectButtons();
            }
        }

        public GestureButton GetBackButton()
        {
            return _backButton;
        }

        public GestureButton GetForwardButton()
        {
            return _forvardButton;
        }

        public GestureButton GetForwardButton2()
        {
            return _forvardButton2;
        }
		
		/// <summary>
		/// Only sets the flag that IsHorisontalMenu reads; nothing here clears it.
		/// </summary>
		public void SetHorisontalMenu()
		{
			isHorisontal = true;
		}
		
		public bool IsHorisontalMenu()
		{
			return isHorisontal;
		}

        /// <summary>
        /// Called with the new index after each step selection. It is empty here, so menus that
        /// scroll override it.
        /// </summary>
        protected virtual void ScrollTo(int index)
        {
        }

        protected virtual void ScrollFro(int index)
        {
        }
    }
}
