/*
 * Main pause menu with Resume, Restart, Options and Quit. Resume and Options go through the global
 * Gui.GamePauseScrn, while Quit uses the screen stored by SetParentScreen, so that call has to
 * happen before Quit is pressed. Restart hides the pause screen, clears the input context and
 * reloads the level.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using System;
using UnityEngine;

namespace Assets.Scripts.View.Menu
{
	public class GamePauseScreenMenu : MenuContext
	{
		/// <summary>
		/// Screen that owns the quit popup; null until SetParentScreen runs.
		/// </summary>
		private GamePauseScreen parent;

		public GamePauseScreenMenu()
		{
		}

		public override void PreInit()
		{
			SetBundlPrefab("menu", "GamePauseScreenMenu");
		}

		protected override void CreateButtons()
		{
			GestureButton gestureButton = new GestureButton(_menuButtonsGO[0], new Action(OnClickContinue), null, null, null);
			gestureButton.SetLabel(Lang.Transl("Resume").ToUpper());
			gestureButton.SetLabelColors(Gui.GuiGamePauseMenu, Gui.GuiGamePauseMenuShadow);
			gestureButton.SetActiveLabelColors(Gui.GuiPupUpRedShadow, Gui.GuiGamePauseMenuActiveShadow);
			_menuButtons.Add(gestureButton);

			GestureButton gestureButton2 = new GestureButton(_menuButtonsGO[1], new Action(OnClickRestart), null, null, null);
			gestureButton2.SetLabel(Lang.Transl("Restart").ToUpper());
			gestureButton2.SetLabelColors(Gui.GuiGamePauseMenu, Gui.GuiGamePauseMenuShadow);
			gestureButton2.SetActiveLabelColors(Gui.GuiPupUpRedShadow, Gui.GuiGamePauseMenuActiveShadow);
			_menuButtons.Add(gestureButton2);

			GestureButton gestureButton3 = new GestureButton(_menuButtonsGO[2], new Action(OnClickOptions), null, null, null);
			gestureButton3.SetLabel(Lang.Transl("Options").ToUpper());
			gestureButton3.SetLabelColors(Gui.GuiGamePauseMenu, Gui.GuiGamePauseMenuShadow);
			gestureButton3.SetActiveLabelColors(Gui.GuiPupUpRedShadow, Gui.GuiGamePauseMenuActiveShadow);
			_menuButtons.Add(gestureButton3);

			GestureButton gestureButton4 = new GestureButton(_menuButtonsGO[3], new Action(OnClickQuit), null, null, null);
			gestureButton4.SetLabel(Lang.Transl("Quit").ToUpper());
			gestureButton4.SetLabelColors(Gui.GuiGamePauseMenu, Gui.GuiGamePauseMenuShadow);
			gestureButton4.SetActiveLabelColors(Gui.GuiPupUpRedShadow, Gui.GuiGamePauseMenuActiveShadow);
			_menuButtons.Add(gestureButton4);

			buttonsCreated = true;
			UpdateMenu();
		}

		public void SetParentScreen(GamePauseScreen par)
		{
			parent = par;
		}

		/// <summary>
		/// Only builds the buttons; this show does not set the input context.
		/// </summary>
		protected override void OnShow()
		{
			if (!buttonsCreated)
			{
				CreateButtons();
			}
		}

		/// <summary>
		/// Static, so it can be called without an instance; it acts only on the global pause
		/// screen.
		/// </summary>
		public static void OnClickContinue()
		{
			Gui.GamePauseScrn.Continue();
		}

		private void OnClickControls()
		{
			Gui.GamePauseScrn.ShowControls();
		}

		private void OnClickOptions()
		{
			Gui.GamePauseScrn.ShowOptions();
		}

		private void OnClickQuit()
		{
			parent.quitPopUp.Show();
		}

		private void OnClickRestart()
		{
			// The pause screen is hidden and the input context cleared before ReloadLevel(false)
			// is requested.
			Gui.GamePauseScrn.Hide();
      MenuInputManager.Instance.SetMenuContext(null);
			GameController.Instance.ReloadLevel(false);
		}
	}
}
