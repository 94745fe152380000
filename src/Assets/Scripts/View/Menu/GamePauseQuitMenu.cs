/*
 * Quit confirmation popup for the pause screen with Cancel, Main Menu and Desktop buttons, each
 * forwarding to the matching method of Gui.GamePauseScrn.quitPopUp. Buttons are created on first
 * show; the popup takes menu input while visible and releases it on hide.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;
using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using Assets.Scripts.Controllers.InputButton;
using System;
using UnityEngine;

namespace Assets.Scripts.View.Menu
{
  public class GamePauseQuitMenu : MenuContext
  {
    private Action button0Action;
    private Action button1Action;
    private Action button2Action;

    public GamePauseQuitMenu()
    {
    }

    public override void PreInit()
    {
      SetBundlPrefab("menu", "GamePauseQuitMenu");
    }

    protected override void CreateButtons()
    {
      GestureButton gestureButton1 = new GestureButton(_menuButtonsGO[0], new Action(OnClickButton0), null, null, null);
      gestureButton1.SetLabel(Lang.Transl("Cancel").ToUpper());
      gestureButton1.SetLabelColors(Color.white, Gui.GuiPupUpUltramarineShadow);
      gestureButton1.SetActiveLabelColors(Color.white, Gui.GuiPupUpUltramarineShadow);
      // Each button is given an input glyph from InputButtonSignController and a base-class role:
      // Cancel is the back button, Main Menu the forward button and Desktop the second forward
      // button.
      gestureButton1.SetAnimation(InputButtonSignController.Instance.GetBackButton());
      _backButton = gestureButton1;
      _menuButtons.Add(gestureButton1);

      GestureButton gestureButton2 = new GestureButton(_menuButtonsGO[1], new Action(OnClickButton1), null, null, null);
      gestureButton2.SetLabel(Lang.Transl("Main Menu").ToUpper());
      gestureButton2.SetLabelColors(Color.white, Gui.GuiPupUpUltramarineShadow);
      gestureButton2.SetActiveLabelColors(Color.white, Gui.GuiPupUpUltramarineShadow);
      gestureButton2.SetAnimation(InputButtonSignController.Instance.GetAdvanceButton());
      _forvardButton = gestureButton2;
      _menuButtons.Add(gestureButton2);

      GestureButton gestureButton3 = new GestureButton(_menuButtonsGO[2], new Action(OnClickButton2), null, null, null);
      gestureButton3.SetLabel(Lang.Transl("Desktop").ToUpper());
      gestureButton3.SetLabelColors(Color.white, Gui.GuiPupUpUltramarineShadow);
      gestureButton3.SetActiveLabelColors(Color.white, Gui.GuiPupUpUltramarineShadow);
      gestureButton3.SetAnimation(InputButtonSignController.Instance.GetAdditionalActionButton());
      _forvardButton2 = gestureButton3;
      _menuButtons.Add(gestureButton3);

      buttonsCreated = true;
      UpdateMenu();
    }

    protected override void OnShow()
    {
      if (!buttonsCreated)
        CreateButtons();
      MenuInputManager.Instance.SetMenuContext(this);
    }

    protected override void OnHide()
    {
      // Clears the input context instead of restoring the previous menu; the next menu to take
      // input has to set it.
      MenuInputManager.Instance.SetMenuContext(null);
    }

    private void OnClickButton0()
    {
      Gui.GamePauseScrn.quitPopUp.Cancel();
    }

    private void OnClickButton1()
    {
      Gui.GamePauseScrn.quitPopUp.QuitMainMenu();
    }

    private void OnClickButton2()
    {
      Gui.GamePauseScrn.quitPopUp.QuitDesktop();
    }
  }
}
