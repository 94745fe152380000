/*
 * Title-screen options hub with seven buttons that open other TitleScrn menus and popups. Video
 * and audio, Controls, Credits and Language hide this menu when they open the next one; Twitch
 * config and Cutscenes open on top of it; Back closes the options view. Button creation also sets
 * the two on-screen hint signs to the animation clips named by InputButtonSignController. OnShow
 * registers the menu with MenuInputManager but, unlike the other menus, selects no button.
 */
using UnityEngine;
using App.Core.ButtonsManager;
using static App.View.Gui;
using App.View.Interface;
using App.View.Screens;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.InputButton;
using tk2dRuntime;

namespace Assets.Scripts.View.Menu
{
    public class OptionsMenu : MenuContext
    {
        public OptionsMenu()
        {
        }

        private SubmenuContext language;

        public override void PreInit()
        {
            SetBundlPrefab("menu", "OptionsMenu");
        }

        protected override void OnShow()
        {
            UnityEngine.Debug.Log("OptionsMenu::OnShow");
            // Guards against a second set of buttons, since the base InitChilds also calls the
            // CreateButtons override.
            if (!buttonsCreated)
            {
                CreateButtons();
            }
            MenuInputManager.Instance.SetMenuContext(this);
            UpdateMenu(false);
        }

        /// <summary>
        /// Found button objects 0 to 6 map in order to Video and audio, Controls, Credits,
        /// Language, Twitch config, Cutscenes and Back, so the prefab needs at least seven.
        /// </summary>
        protected override void CreateButtons()
        {
            GestureButton video_and_audio = new GestureButton(_menuButtonsGO[0], OnClickVideoAudioMenuResolution);
            video_and_audio.SetLabel(Lang.Transl("video and audio").ToUpper());
            video_and_audio.SetLabelColors(TitleScrn.GuiTextGreen, TitleScrn.GuiTextBlue);
            _menuButtons.Add(video_and_audio);
			
            GestureButton controls = new GestureButton(_menuButtonsGO[1], OnClickControls);
            controls.SetLabel(Lang.Transl("Controls").ToUpper());
            controls.SetLabelColors(TitleScrn.GuiTextGreen, TitleScrn.GuiTextBlue);
            _menuButtons.Add(controls);

            GestureButton credits = new GestureButton(_menuButtonsGO[2], OnClickCredits);
            credits.SetLabel(Lang.Transl("Credits").ToUpper());
            credits.SetLabelColors(TitleScrn.GuiTextGreen, TitleScrn.GuiTextBlue);
            _menuButtons.Add(credits);

            GestureButton languages = new GestureButton(_menuButtonsGO[3], OnSelectLanguages);
            languages.SetLabel(Lang.Transl("Language").ToUpper());
            languages.SetLabelColors(TitleScrn.GuiTextGreen, TitleScrn.GuiTextBlue);
            _menuButtons.Add(languages);

			GestureButton twitch_config = new GestureButton(_menuButtonsGO[4], OnClickTwitchConfig);
            twitch_config.SetLabel(Lang.Transl("Twitch config").ToUpper());
            twitch_config.SetLabelColors(TitleScrn.GuiTextGreen, TitleScrn.GuiTextBlue);
            _menuButtons.Add(twitch_config);

            GestureButton cutscenes = new GestureButton(_menuButtonsGO[5], OnClickCutscenes);
            cutscenes.SetLabel(Lang.Transl("Cutscenes").ToUpper());
            cutscenes.SetLabelColors(TitleScrn.GuiTextGreen, TitleScrn.GuiTextBlue);
            _menuButtons.Add(cutscenes);

            GestureButton button = new GestureButton(_menuButtonsGO[6], OnClickBack);
            button.SetLabel(Lang.Transl("Back").ToUpper());
            button.SetLabelColors(TitleScrn.GuiTextGreen, TitleScrn.GuiTextBlue);
            _menuButtons.Add(button);
            _backButton = button;

			//set sign advance button
			GameObject Menu = GOManager.GetChildByName(_clip, "Menu");
			// Each hint sign sits at Menu/InfoSigns/<sign>/UObjSign. Its tk2dSpriteAnimator plays
			// the clip whose name the sign controller returns.
			GameObject infoSigns = GOManager.GetChildByName(Menu, "InfoSigns");
			GameObject infoSignAdvance = GOManager.GetChildByName(infoSigns, "InfoSignSelect");
			GameObject infoSignImgAdvance = GOManager.GetChildByName(infoSignAdvance, "UObjSign");
			tk2dSpriteAnimator animatorAdvance = infoSignImgAdvance.GetComponent<tk2dSpriteAnimator>();
            animatorAdvance.Play(InputButtonSignController.Instance.GetAdvanceButton());
			//set sign back button
			GameObject infoSignBack = GOManager.GetChildByName(infoSigns, "InfoSignBack");
			GameObject infoSignImgBack = GOManager.GetChildByName(infoSignBack, "UObjSign");
			tk2dSpriteAnimator animatorBack = infoSignImgBack.GetComponent<tk2dSpriteAnimator>();
            animatorBack.Play(InputButtonSignController.Instance.GetBackButton());
			
			buttonsCreated = true;
        }

		/// <summary>
		/// Shows controlsMenu when CheckGamepad returns true and gameControlsOptions otherwise; the
		/// options menu is hidden after either.
		/// </summary>
		private void OnClickControls()
		{
            if (Assets.Scripts.Char.CharController.CheckGamepad())
            {
                TitleScrn.controlsMenu.Show();
            }
            else
            {
                TitleScrn.gameControlsOptions.Show();
            }
			TitleScrn.optionsMenu.Hide();
        }

        private void OnClickGameOptions()
        {
        }

        private void OnClickVideoOptions()
        {
        }

        private void OnClickAudioOptions()
        {
        }

        private void OnClickAchievements()
        {
            MenuInputManager.Instance.SetSubmenuContext(language);
            language.SelectButtons();
        }
		
		/// <summary>
		/// Shown over the options menu, which stays visible; OnClickCutscenes behaves the same way.
		/// </summary>
		private void OnClickTwitchConfig()
		{
			TitleScrn.twitchConfigPopup.Show();
		}

        private void OnClickCutscenes()
        {
            TitleScrn.cutsceneMenu.Show();
        }

        private void OnClickCredits()
        {
			TitleScrn.creditsMenu.Show();
            TitleScrn.optionsMenu.Hide();
        }

        /// <summary>
        /// Submenus are deselected before TitleScrn.HideOptions closes the options view.
        /// </summary>
        private void OnClickBack()
        {
            DeselectButtons();
            TitleScrn.HideOptions();
			
        }
		
		private void OnSelectLanguages()
        {
			TitleScrn.languagesMenu.Show();
            TitleScrn.optionsMenu.Hide();
        }
		
		/// <summary>
		/// Clears only the submenus. Unlike the inherited public DeselectButtons, it leaves button
		/// hover and the input manager's submenu as they are.
		/// </summary>
		private void DeselectButtons()
		{
			_submenuList.ForEach(delegate(SubmenuContext e)
			{
				e.DeselectButtons();
			});
		}
		
		private void OnClickVideoAudioMenuResolution()
		{
            TitleScrn.videoAudioOptionsMenu.Show();
            TitleScrn.optionsMenu.Hide();
		}
    }
}
