/*
 * Pause-screen options panel with music, sound and voiceover submenus, a Reconnect button with a
 * live connection label, and Back. On each show the submenus reload their values from the game
 * options and redraw, input is routed to this menu, and UpdateConnectStatus is added to the
 * per-frame updates; OnHide removes it again, so the label is polled only while the panel is
 * visible. Selecting one of the three option rows hands input to that row's submenu.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using System;
using UnityEngine;

namespace Assets.Scripts.View.Menu
{
	public class GamePauseOptionsMenu : MenuContext
	{
		private SubmenuContext music;
		private SubmenuContext sound;
    private SubmenuContext voiceover;
    /// <summary>
    /// Text and shadow labels under the Reconnect button; both show the same text, but only the
    /// main label changes color with the connection state.
    /// </summary>
    private tk2dTextMesh _statusLabel;
    private tk2dTextMesh _statusLabelShadow;

    public GamePauseOptionsMenu()
		{
		}

		public override void PreInit()
		{
			SetBundlPrefab("menu", "GamePauseOptionsMenu");
		}

		protected override void OnHide()
		{
			FrameCreator.RemoveNormal(new Action(UpdateConnectStatus));
		}

		protected override void OnShow()
		{
			Debug.Log("GamePauseOptionsMenu::OnShow");
			if (!buttonsCreated)
			{
				CreateButtons();
			}
			Debug.Log("_submenuList" + _submenuList.Count);
			// Re-reading on every show keeps the submenus in step with the stored options rather
			// than with their values from the last visit.
			foreach (SubmenuContext current in _submenuList)
			{
				current.ReadCurrentValueFromGameOptions();
				current.UpdateLabel();
			}
			MenuInputManager.Instance.SetMenuContext(this);
			UpdateMenu();
      FrameCreator.AddNormal(new Action(UpdateConnectStatus), 0.0f, false);
		}

		protected override void CreateButtons()
		{
			// Each option row shares its GameObject between a submenu and a GestureButton; the
			// button's handler sits in the third constructor argument, unlike Reconnect and Back,
			// which use the first.
			music = new MusicSubmenu(_menuButtonsGO[0]);
			_submenuList.Add(music);

			GestureButton gestureButton = new GestureButton(_menuButtonsGO[0], null, new Action(OnClickMusicOption), null, null);
			gestureButton.SetLabel(Lang.Transl("Music").ToUpper());
			gestureButton.SetLabelColors(Gui.GuiGamePauseMenu, Gui.GuiGamePauseMenuShadow);
			gestureButton.SetActiveLabelColors(Gui.GuiPupUpRedShadow, Gui.GuiGamePauseMenuActiveShadow);
			_menuButtons.Add(gestureButton);

			sound = new SoundSubmenu(_menuButtonsGO[1]);
			_submenuList.Add(sound);

			GestureButton gestureButton2 = new GestureButton(_menuButtonsGO[1], null, new Action(OnClickSoundOption), null, null);
      gestureButton2.SetLabel(Lang.Transl("Audio Options").ToUpper());
			gestureButton2.SetLabelColors(Gui.GuiGamePauseMenu, Gui.GuiGamePauseMenuShadow);
			gestureButton2.SetActiveLabelColors(Gui.GuiPupUpRedShadow, Gui.GuiGamePauseMenuActiveShadow);
			_menuButtons.Add(gestureButton2);

      voiceover = new VoiceoverSubmenu(_menuButtonsGO[2]);
      _submenuList.Add(voiceover);

      GestureButton gestureButton22 = new GestureButton(_menuButtonsGO[2], null, new Action(OnClickVoiceoverOption), null, null);
      gestureButton22.SetLabel(Lang.Transl("Voiceover").ToUpper());
      gestureButton22.SetLabelColors(Gui.GuiGamePauseMenu, Gui.GuiGamePauseMenuShadow);
      gestureButton22.SetActiveLabelColors(Gui.GuiPupUpRedShadow, Gui.GuiGamePauseMenuActiveShadow);
      _menuButtons.Add(gestureButton22);

      GestureButton gestureButton25 = new GestureButton(_menuButtonsGO[3], new Action(OnClickReconnect), null, null, null);
      gestureButton25.SetLabel(Lang.Transl("Reconnect").ToUpper());
      gestureButton25.SetLabelColors(Color.white, Gui.GuiPupUpUltramarineShadow);
      gestureButton25.SetActiveLabelColors(Color.white, Gui.GuiPupUpUltramarineShadow);
      _menuButtons.Add(gestureButton25);

      _statusLabel = GOManager.GetChildByName(_menuButtonsGO[3], "StatusLabel").GetComponent<tk2dTextMesh>();
      _statusLabelShadow = GOManager.GetChildByName(_menuButtonsGO[3], "StatusLabelShadow").GetComponent<tk2dTextMesh>();
      _statusLabel.color = Color.red;
      _statusLabelShadow.color = Gui.GuiGamePauseMenuActiveShadow;
      // The label starts as DISCONNECTED and is corrected by the first UpdateConnectStatus call
      // after OnShow.
      _statusLabel.text = _statusLabelShadow.text = "DISCONNECTED";

			GestureButton gestureButton24 = new GestureButton(_menuButtonsGO[4], new Action(OnClickBack), null, null, null);
			gestureButton24.SetLabel(Lang.Transl("Back").ToUpper());
			gestureButton24.SetLabelColors(Gui.GuiGamePauseMenu, Gui.GuiGamePauseMenuShadow);
			gestureButton24.SetActiveLabelColors(Gui.GuiPupUpRedShadow, Gui.GuiGamePauseMenuActiveShadow);
			_menuButtons.Add(gestureButton24);
			// Back is both a regular list entry and the menu's _backButton.
			_backButton = gestureButton24;
			buttonsCreated = true;

			UpdateMenu();
		}

		private void OnClickControls()
		{
			Gui.TitleScrn.controlsMenu.Show();
			Gui.TitleScrn.optionsMenu.Hide();
		}

		private void OnClickAchievements()
		{
			Gui.TitleScrn.achievementsMenu.Show();
			Gui.TitleScrn.optionsMenu.Hide();
		}

		private void OnClickCredits()
		{
			Gui.TitleScrn.creditsMenu.Show();
			Gui.TitleScrn.optionsMenu.Hide();
		}

		private void OnClickBack()
		{
			// Clears highlighting in every submenu before asking the pause screen to hide the
			// options.
			DeselectButtons();
			Gui.GamePauseScrn.HideOptions();
		}

		private void DeselectButtons()
		{
			_submenuList.ForEach(delegate(SubmenuContext e)
			{
				e.DeselectButtons();
			});
		}

		private void OnClickMusicOption()
		{
			// Routes menu input to the music submenu and then selects its buttons; the sound and
			// voiceover handlers follow the same order.
			MenuInputManager.Instance.SetSubmenuContext(music);
			music.SelectButtons();
		}

		private void OnClickSoundOption()
		{
			MenuInputManager.Instance.SetSubmenuContext(sound);
			sound.SelectButtons();
		}

    private void OnClickReconnect() {
      // Only requests a reconnect; the visible result arrives later through the per-frame
      // UpdateConnectStatus polling.
      ServerInteractionController.ChangeConnectionAction(ServerInteractionController.ServerConnectionActionE.Reconnect);
      Debug.Log("try to reconect");
    }

    private void OnClickVoiceoverOption() {
      MenuInputManager.Instance.SetSubmenuContext(voiceover);
      voiceover.SelectButtons();
    }

    public void UpdateConnectStatus() {
      bool isConnect = ServerInteractionController.IsConnected();
      // Green with CONNECTED or red with DISCONNECTED, written to both labels each frame while the
      // panel is shown.
      _statusLabel.color = isConnect ? Color.green : Color.red;
      _statusLabelShadow.text = _statusLabel.text = isConnect ? "CONNECTED" : "DISCONNECTED";
    }
	}
}
