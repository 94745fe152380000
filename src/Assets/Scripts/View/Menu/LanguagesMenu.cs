/*
 * Title-screen language list: ten buttons, each bound to a language code, plus a Back button that
 * returns to the options menu. Choosing a language does not apply it. Instead it hides this menu,
 * shows the change-language popup and stores a closure in saveAction. SaveAction runs that
 * closure, which writes the code to GameOptionsController, saves the options, sets the loader
 * action to open the title menu and clears both input contexts; ResetSaveAction discards it.
 * Unlike LanguageSubmenu, the stored action loads no scene itself.
 */
using App.Core.ButtonsManager;
using static App.View.Gui;
using App.View.Interface;
using App.View.Screens;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Audio;

namespace Assets.Scripts.View.Menu
{
	public class LanguagesMenu : MenuContext
	{
		public LanguagesMenu()
		{
		}

		public override void PreInit()
		{
			SetBundlPrefab("menu", "LanguagesMenu");
		}

		protected override void OnShow()
		{
			UnityEngine.Debug.Log("LanguagesMenu::OnShow");
			// The base InitChilds already calls the CreateButtons override, so this guard keeps a
			// later show from appending another eleven buttons.
			if (!buttonsCreated)
			{
				CreateButtons();
			}
			MenuInputManager.Instance.SetMenuContext(this);
			SelectFirstActive();
			UpdateMenu(false);
		}

		/// <summary>
		/// Needs at least eleven found button objects: positions 0 to 10 map to the languages in
		/// order, then Back. Labels are translated keys, and for the last two languages the key
		/// (Pt-Br, Sm-Ch) differs from the code stored (ptbr, smch).
		/// </summary>
		protected override void CreateButtons()
		{
			GestureButton lang_EN_button = new GestureButton(_menuButtonsGO[0], () => SelectLanguage("en"));
			lang_EN_button.SetLabel(Lang.Transl("en").ToUpper());
			lang_EN_button.SetLabelColors(TitleScrn.GuiTextGreen, TitleScrn.GuiTextBlue);
			_menuButtons.Add(lang_EN_button);

			GestureButton lang_RU_button = new GestureButton(_menuButtonsGO[1],() => SelectLanguage("ru"));
			lang_RU_button.SetLabel(Lang.Transl("ru").ToUpper());
			lang_RU_button.SetLabelColors(TitleScrn.GuiTextGreen, TitleScrn.GuiTextBlue);
			_menuButtons.Add(lang_RU_button);

			GestureButton lang_DE_button = new GestureButton(_menuButtonsGO[2],() => SelectLanguage("de"));
			lang_DE_button.SetLabel(Lang.Transl("de").ToUpper());
			lang_DE_button.SetLabelColors(TitleScrn.GuiTextGreen, TitleScrn.GuiTextBlue);
			_menuButtons.Add(lang_DE_button);

			GestureButton lang_RO_button = new GestureButton(_menuButtonsGO[3],() => SelectLanguage("ro"));
			lang_RO_button.SetLabel(Lang.Transl("ro").ToUpper());
			lang_RO_button.SetLabelColors(TitleScrn.GuiTextGreen, TitleScrn.GuiTextBlue);
			_menuButtons.Add(lang_RO_button);

            GestureButton lang_ES_button = new GestureButton(_menuButtonsGO[4], () => SelectLanguage("es"));
            lang_ES_button.SetLabel(Lang.Transl("es").ToUpper());
            lang_ES_button.SetLabelColors(TitleScrn.GuiTextGreen, TitleScrn.GuiTextBlue);
            _menuButtons.Add(lang_ES_button);

            GestureButton lang_FR_button = new GestureButton(_menuButtonsGO[5], () => SelectLanguage("fr"));
            lang_FR_button.SetLabel(Lang.Transl("fr").ToUpper());
            lang_FR_button.SetLabelColors(TitleScrn.GuiTextGreen, TitleScrn.GuiTextBlue);
            _menuButtons.Add(lang_FR_button);

            GestureButton lang_UA_button = new GestureButton(_menuButtonsGO[6], () => SelectLanguage("ua"));
            lang_UA_button.SetLabel(Lang.Transl("ua").ToUpper());
            lang_UA_button.SetLabelColors(TitleScrn.GuiTextGreen, TitleScrn.GuiTextBlue);
            _menuButtons.Add(lang_UA_button);

            GestureButton lang_JP_button = new GestureButton(_menuButtonsGO[7], () => SelectLanguage("jp"));
            lang_JP_button.SetLabel(Lang.Transl("jp").ToUpper());
            lang_JP_button.SetLabelColors(TitleScrn.GuiTextGreen, TitleScrn.GuiTextBlue);
            _menuButtons.Add(lang_JP_button);

            GestureButton lang_PTBR_button = new GestureButton(_menuButtonsGO[8], () => SelectLanguage("ptbr"));
            lang_PTBR_button.SetLabel(Lang.Transl("Pt-Br").ToUpper());
            lang_PTBR_button.SetLabelColors(TitleScrn.GuiTextGreen, TitleScrn.GuiTextBlue);
            _menuButtons.Add(lang_PTBR_button);

            GestureButton lang_SMCH_button = new GestureButton(_menuButtonsGO[9], () => SelectLanguage("smch"));
            lang_SMCH_button.SetLabel(Lang.Transl("Sm-Ch").ToUpper());
            lang_SMCH_button.SetLabelColors(TitleScrn.GuiTextGreen, TitleScrn.GuiTextBlue);
            _menuButtons.Add(lang_SMCH_button);

			GestureButton button = new GestureButton(_menuButtonsGO[10], OnClickBack);
			button.SetLabel(Lang.Transl("Back").ToUpper());
			button.SetLabelColors(TitleScrn.GuiTextGreen, TitleScrn.GuiTextBlue);
			_menuButtons.Add(button);
			_backButton = button;
			buttonsCreated = true;
		}

		private void OnClickBack()
		{
			Hide();
			App.View.Gui.TitleScrn.optionsMenu.Show();
		}
		
		/// <summary>
		/// Clears only the submenus. Unlike the inherited public DeselectButtons, it leaves button
		/// hover and the input manager's submenu untouched.
		/// </summary>
		private void DeselectButtons()
		{
			_submenuList.ForEach(delegate(SubmenuContext e)
			{
				e.DeselectButtons();
			});
		}
		
		private System.Action saveAction;
		/// <summary>
		/// The closure captures lang, and each pick overwrites saveAction, so only the most recent
		/// choice is kept.
		/// </summary>
		private void SelectLanguage(string lang)
		{
			Hide();
			TitleScrn.changeLanguagePopUp.Show();
			
			saveAction = () =>
			{
				GameOptionsController.Instance.Language = lang;
				GameOptionsController.Instance.UpdateGameOptions();
				AppLoaderMainMenu.appLoaderAction = AppLoaderMainMenu.AppLoaderAction.OpenTitleMenu;
				MenuInputManager.Instance.SetSubmenuContext(null);
				MenuInputManager.Instance.SetMenuContext(null);
			};
		}
		
		/// <summary>
		/// Does nothing when no language has been picked since construction or the last
		/// ResetSaveAction.
		/// </summary>
		public void SaveAction()
		{
			if(saveAction != null)
				saveAction();
		}
		public void ResetSaveAction()
		{
			saveAction = null;
		}
	}
}
