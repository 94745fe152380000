/*
 * Lets the player rebind keyboard keys for each game event, with a main and an alternate key per
 * row. InitChilds finds up to thirteen ButtonN children and the success and error status badges,
 * which start hidden; CreateButtons turns all but the last two into rebinding rows and uses
 * Button11 and Button12 as Back and Reset. Clicking a row's main or alternate slot records the row
 * and slot, opens the prompt window and adds ReadKey to the per-frame updates. The first frame
 * that sees a held key asks the KeyboardInputMapper to bind it, queues an animated success or
 * error badge and closes the prompt. currentIndex and currentPressed carry the pending request
 * from the click to the key poll.
 */
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.TaskManager;
using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using Holoville.HOTween;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.View.Menu
{
  public class GameControlsOptions : MenuContext
  {
    /// <summary>
    /// One entry per rebinding row, in the same order as that row's GestureButton in _menuButtons,
    /// so a row index selects both.
    /// </summary>
    private List<ControlButtonsSubMenu> _controlButtonsSubMenus = new List<ControlButtonsSubMenu>();
    private GameObject _buttonSubmitionGO;
    private tk2dTextMesh _mainSubmitText;
    private tk2dTextMesh _cancelSubmitText;
    public KeyboardInputMapper keyboardInputMapper;
    /// <summary>
    /// Slot of the pending row, main or alternate, that the next captured key is written to; set by
    /// ClickButtonMain or ClickButtonAlt before ReadKey starts.
    /// </summary>
    private KeyboardInputMapperData.KeyboardInputKeyE currentPressed;
    private GameObject statusBar;
    private GameObject successStatusClip;
    private GameObject errorStatusClip;
    private tk2dSprite succesSprite;
    private tk2dSprite errorSprite;
    private GameObject succesCheckmark;
    private GameObject errorCheckmark;
    private GameObject succesLabelClip;
    private GameObject errorLabelClip;
    /// <summary>
    /// Row of the pending rebinding; row N edits GameEventE value N+1.
    /// </summary>
    private int currentIndex = 0;
    /// <summary>
    /// Queues the timed show, pause and hide steps of the status badge.
    /// </summary>
    private TaskExecutor taskManager = new TaskExecutor();

    public GameControlsOptions()
    {
    }

    public override void PreInit()
    {
      SetBundlPrefab("menu", "GameControlsOptions");
    }

    protected override void InitChilds()
    {
      GameObject childByName1 = GOManager.GetChildByName(_clip, "Menu");
      _menuButtonsGO = new List<GameObject>();
      _buttonsContainer = GOManager.GetChildByName(childByName1, "Buttons");
      statusBar = GOManager.GetChildByName(childByName1, "StatusBar");
      successStatusClip = GOManager.GetChildByName(statusBar, "SuccessString");
      succesSprite = successStatusClip.GetComponent<tk2dSprite>();
      errorStatusClip = GOManager.GetChildByName(statusBar, "ErrorString");
      errorSprite = errorStatusClip.GetComponent<tk2dSprite>();
      succesCheckmark = GOManager.GetChildByName(successStatusClip, "Checkmark");
      errorCheckmark = GOManager.GetChildByName(errorStatusClip, "Checkmark");
      succesLabelClip = GOManager.GetChildByName(successStatusClip, "Label");
      tk2dTextMesh component1 = succesLabelClip.GetComponent<tk2dTextMesh>();
      component1.text = Lang.Transl("key is binded successfully.").ToUpper();
      errorLabelClip = GOManager.GetChildByName(errorStatusClip, "Label");
      tk2dTextMesh component2 = errorLabelClip.GetComponent<tk2dTextMesh>();
      component2.text = Lang.Transl("error. key is already binded.").ToUpper();
      succesCheckmark.SetActive(false);
      errorCheckmark.SetActive(false);
      succesLabelClip.SetActive(false);
      errorLabelClip.SetActive(false);
      successStatusClip.SetActive(false);
      errorStatusClip.SetActive(false);
      // Probes Button0 to Button12 and keeps only those that exist, so _menuButtonsGO and
      // _menuButtonsCount follow the prefab.
      for (int index = 0; index <= 12; ++index)
      {
        GameObject childByName2 = GOManager.GetChildByName(_buttonsContainer, "Button" + index);
        if (!(childByName2 == null))
        {
          _menuButtonsGO.Add(childByName2);
          ++_menuButtonsCount;
        }
      }
      FrameCreator.AddNormal(new Action(UpdateState), 0.0f, false);
    }

    protected override void OnShow()
    {
      // The mapper is looked up by tag on first show and cached in the public field, which may
      // also be set beforehand.
      if (keyboardInputMapper == null)
        keyboardInputMapper = GameObject.FindGameObjectWithTag("KeyboardMapper").GetComponent<KeyboardInputMapper>();
      if (!buttonsCreated)
        CreateButtons();
      MenuInputManager.Instance.SetMenuContext(this);
      UpdateMenu();
      SelectFirstActive();
    }

    protected override void CreateButtons()
    {
      if (keyboardInputMapper == null)
        keyboardInputMapper = GameObject.FindGameObjectWithTag("KeyboardMapper").GetComponent<KeyboardInputMapper>();
      // With all thirteen buttons present this builds rows 0 to 10; the last two are left for Back
      // and Reset.
      for (int index = 0; index < _menuButtonsGO.Count - 2; ++index)
        InitButton(index);
      InitSubmitionWindow();
      _backButton = new GestureButton(_menuButtonsGO[11], new Action(OnClickBack), null, null, null);
      _backButton.SetLabel(Lang.Transl("Back").ToUpper());
      _backButton.SetLabelColors((Color) Gui.GuiTextGreen, (Color) Gui.GuiTextBlue);
      _menuButtons.Add(_backButton);
      GestureButton gestureButton = new GestureButton(_menuButtonsGO[12], new Action(ResetToDefaultKeys), null, null, null);
      gestureButton.SetLabel(Lang.Transl("RESET TO DEFAULT").ToUpper());
      gestureButton.SetLabelColors((Color) Gui.GuiTextGreen, (Color) Gui.GuiTextBlue);
      _menuButtons.Add(gestureButton);
      buttonsCreated = true;
    }

    private void InitSubmitionWindow()
    {
      _buttonSubmitionGO = GOManager.GetChildByName(_clip, "Menu");
      _buttonSubmitionGO = GOManager.GetChildByName(_buttonSubmitionGO, "ButtonSubmition");
      GameObject childByName = GOManager.GetChildByName(_buttonSubmitionGO, "Bg");
      _mainSubmitText = GOManager.GetChildByName(childByName, "MainLabel").GetComponent<tk2dTextMesh>();
      _cancelSubmitText = GOManager.GetChildByName(childByName, "CancelLabel").GetComponent<tk2dTextMesh>();
      _buttonSubmitionGO.SetActive(false);
    }

    private void ShowSubmitWindow(string buttonName)
    {
      // The event name is translated and quoted after the translated word bind, then the whole
      // line is uppercased.
      _mainSubmitText.text = (Lang.Transl("bind") + " \"" + Lang.Transl(buttonName) + "\"").ToUpper();
      _cancelSubmitText.text = Lang.Transl("press any key now or esc to exit").ToUpper();
      _buttonSubmitionGO.SetActive(true);
    }

    private void UpdateButtonsMain()
    {
      _controlButtonsSubMenus[currentIndex].UpdateMain();
    }

    private void UpdateButtonsAlt()
    {
      _controlButtonsSubMenus[currentIndex].UpdateAlt();
    }

    private void InitButton(int index)
    {
      GestureButton button = new GestureButton(_menuButtonsGO[index], null, null, null, null);
      // GameEventE is offset by one from the row index, so row 0 maps to event value 1;
      // ClickButtonMain, ClickButtonAlt and ReadKey use the same offset.
      string name = EventControlsNamesParser.Parse((GameEventE) (index + 1));
      button.SetLabel(Lang.Transl(name).ToUpper());
      button.SetLabelColors((Color) Gui.GuiTextGreen, (Color) Gui.GuiTextBlue);
      // The submenu receives the same button object, its row index and this menu.
      ControlButtonsSubMenu controlButtonsSubMenu = new ControlButtonsSubMenu(_menuButtonsGO[index], index, this);
      _menuButtons.Add(button);
      _submenuList.Add(controlButtonsSubMenu);
      _controlButtonsSubMenus.Add(controlButtonsSubMenu);
    }

    private void OnClickBack()
    {
      // While the key prompt is open, Back only cancels the capture and keeps this menu visible.
      if (_buttonSubmitionGO.activeInHierarchy)
      {
        HideSubmition();
      }
      else
      {
        Gui.TitleScrn.gameControlsOptions.Hide();
        Gui.TitleScrn.optionsMenu.Show();
      }
    }

    /// <summary>
    /// Starts capture for a row's main key; ReadKey then runs every frame until HideSubmition
    /// removes it.
    /// </summary>
    public void ClickButtonMain(int index)
    {
      currentPressed = KeyboardInputMapperData.KeyboardInputKeyE.Main;
      currentIndex = index;
      string name = EventControlsNamesParser.Parse((GameEventE) (currentIndex + 1));
      ShowSubmitWindow(name.ToUpper());
      FrameCreator.AddNormal(new Action(ReadKey), 0.0f, false);
    }

    /// <summary>
    /// Same as ClickButtonMain but targets the alternate key slot.
    /// </summary>
    public void ClickButtonAlt(int index)
    {
      currentPressed = KeyboardInputMapperData.KeyboardInputKeyE.Alt;
      currentIndex = index;
      string name = EventControlsNamesParser.Parse((GameEventE) (currentIndex + 1));
      ShowSubmitWindow(name.ToUpper());
      FrameCreator.AddNormal(new Action(ReadKey), 0.0f, false);
    }

    private void ReadKey()
    {
      // Scans every KeyCode each frame; Escape and Backspace are skipped, so pressing them never
      // becomes a binding.
      foreach (KeyCode key in Enum.GetValues(typeof (KeyCode)))
      {
        if (Input.GetKey(key) && key != KeyCode.Escape && key != KeyCode.Backspace)
        {
          // A false result shows the error badge, whose label says the key is already bound; true
          // shows the success badge.
          bool success = keyboardInputMapper.CheckKeyAvailableAndUpdate((GameEventE) (currentIndex + 1), currentPressed, key);
          if (!success)
          {
            taskManager.AddInstantTask(new TaskAction(new Action(ShowErrorStatus)), false);
            // The badge stays up for a pause of 80 in TaskExecutor's units before the hide step
            // runs.
            taskManager.Pause(80);
            taskManager.AddInstantTask(new TaskAction(new Action(HideErrorStatus)), false);
          }
          else
          {
            taskManager.AddInstantTask(new TaskAction(new Action(ShowSuccessStatus)), false);
            taskManager.Pause(80);
            taskManager.AddInstantTask(new TaskAction(new Action(HideSuccessStatus)), false);
          }
          // Closing the prompt removes ReadKey from the frame updates and refreshes the pending
          // row's labels, so later frames stop reading keys.
          HideSubmition();
        }
      }
    }

    private void ResetToDefaultKeys()
    {
      // Every row is refreshed afterwards, since the reset can change any binding, not just the
      // pending one.
      keyboardInputMapper.ResetToDefaultMapping();
      UpdateAll();
    }

    private void UpdateAll()
    {
      // Uses the same Count - 2 bound as CreateButtons, so only rebinding rows are touched.
      for (int index = 0; index < _menuButtonsGO.Count - 2; ++index)
      {
        _controlButtonsSubMenus[index].UpdateAlt();
        _controlButtonsSubMenus[index].UpdateMain();
      }
    }

    private void HideSubmition()
    {
      // Stops the per-frame key poll, then refreshes both labels of the row at currentIndex before
      // hiding the prompt.
      FrameCreator.RemoveNormal(new Action(ReadKey));
      UpdateButtonsMain();
      UpdateButtonsAlt();
      _buttonSubmitionGO.SetActive(false);
    }

    private void SetActiveSuccessLabels(bool val)
    {
      succesLabelClip.SetActive(val);
      succesCheckmark.SetActive(val);
    }

    private void SetActiveErrorLabels(bool val)
    {
      errorLabelClip.SetActive(val);
      errorCheckmark.SetActive(val);
    }

    private void ShowSuccessStatus()
    {
      // Starts the badge at scale (0.2, 0.2, 1) and grows it to full size over 0.3 seconds; the
      // checkmark and label appear only when the tween completes.
      Vector3 zero = Vector3.one;
      zero.x = zero.y = 0.2f;
      succesSprite.scale = zero;
      successStatusClip.SetActive(true);
      HOTween.To(succesSprite, 0.3f, new TweenParms().Prop("scale", Vector3.one).Ease(EaseType.EaseInOutBack).OnComplete(() => SetActiveSuccessLabels(true)));
    }

    private void ShowErrorStatus()
    {
      Vector3 zero = Vector3.one;
      zero.x = zero.y = 0.2f;
      errorSprite.scale = zero;
      errorStatusClip.SetActive(true);
      HOTween.To(errorSprite, 0.3f, new TweenParms().Prop("scale", Vector3.one).Ease(EaseType.EaseInOutBack).OnComplete(() => SetActiveErrorLabels(true)));
    }

    private void HideErrorStatus()
    {
      Vector3 zero = Vector3.one;
      zero.x = zero.y = 0.2f;
      // Hiding runs the show steps in reverse: labels vanish first, the sprite shrinks back to
      // (0.2, 0.2, 1), and the clip is deactivated when the tween completes.
      SetActiveErrorLabels(false);
      HOTween.To(errorSprite, 0.3f, new TweenParms().Prop("scale", zero).Ease(EaseType.EaseInOutBack).OnComplete(() => errorStatusClip.SetActive(false)));
    }

    private void HideSuccessStatus()
    {
      Vector3 zero = Vector3.one;
      zero.x = zero.y = 0.2f;
      SetActiveSuccessLabels(false);
      HOTween.To(succesSprite, 0.3f, new TweenParms().Prop("scale", zero).Ease(EaseType.EaseInOutBack).OnComplete(() => successStatusClip.SetActive(false)));
    }

    public void DeselectSubmenuButtons(int index)
    {
      // Only the button at index gets the hover look; every other entry, including Back and Reset,
      // gets MouseOut. Indices match rows because rows are added to _menuButtons first.
      for (int index1 = 0; index1 < _menuButtons.Count; ++index1)
      {
        if (index1 != index)
          _menuButtons[index1].MouseOut();
        else
          _menuButtons[index1].MouseOver();
      }
    }
  }
}
