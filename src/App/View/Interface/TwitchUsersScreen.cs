/*
 * Runs a Twitch viewer overlay screen. InitChilds looks up the cameras, border objects and panel
 * widgets by name, and every other method depends on those references. OnShow moves the main
 * camera, UI camera and interaction panel into a fixed layout and hides the borders. It then fills
 * the ranked user slots from AppData.UserList and shows the connection state, and OnHide restores
 * the camera rects, the UI camera height and the borders. Chat messages go through a task queue
 * that fades out the placeholder and any current message, waits for the fades, then fills in and
 * fades in the new message. A separate set of debug inputs reads and writes the camera rects and
 * positions directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core.AlignManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.TaskManager;
using Holoville.HOTween;
using App.Data;
using App.View.Screens;

using UnityEngine;

namespace App.View.Interface
{
    public class TwitchUsersScreen : ScreenComponent
    {
        private tk2dCamera _mainCamera;
        private tk2dCamera _uiCamera;
        private GameObject _lowerBorder;
        private GameObject _upperBorder;
        private GameObject _twitchInteractionalPanel;
        /// <summary>
        /// The main camera's Aligner is turned off while the screen is shown so that the fixed
        /// layout set here is not changed by it, and it is turned back on in ResetTwitchUsersUI.
        /// </summary>
        private Aligner _cameraAligner;

        private GameObject _mainParent;
        private GameObject _messagePanel;
        private GameObject _bribePanel;
        private GameObject _commandsPanel;
        private GameObject _usersPanel;
        private UIWidget _messagePlaceholder;
        private UIWidget _messageContainer;

        private UISprite _messageAvatar;
        private NGUITextLabel _messageUsername;
        private NGUITextLabel _messageText;
        private NGUITextLabel _bribeCount;
        private NGUITextLabel _bribeRequired;
        private NGUITextLabel _serverStatus;
        private NGUITextLabel _messageHeader;

        private List<GameObject> _pointsList = new List<GameObject>();
        /// <summary>
        /// Slot widgets for the ranking, in the child order of the Points object; index 0 receives
        /// the highest-scoring user.
        /// </summary>
        private readonly List<TwitchUserItem> _twitchUsersList = new List<TwitchUserItem>();
        /// <summary>
        /// Runs the steps of ShowMessage in queue order, so a wait step can hold back the text
        /// update until the fades are done.
        /// </summary>
        private TaskExecutor taskManager = new TaskExecutor();


        private float changeCommandsPeriod = 10f;
        private bool commands1Shown = true;
        private GameObject _util;
        private UILabel _textLabel;
        private UILabel _uitextLabel;
        private UILabel _mainPosLabel;
        private UILabel _panelPosLabel;
        private UILabel _uiPosLabel;
        private UIInput _mainPosYInput;
        private UIInput _panelPosYInput;
        private UIInput _uiPosYInput;
        private UIInput _mainViewYInput;
        private UIInput _uiViewYInput;
        private UIInput _mainViewXInput;
        private UIInput _uiViewXInput;
        private UIInput _mainViewHInput;
        private UIInput _uiViewHInput;
        private UIButton _submitButton;
        private float timer;


        public TwitchUsersScreen() : base(String.Empty, 200)
        {
        }

        public override void PreInit()
        {
            // The prefab is named here, before InitChilds runs, because InitChilds looks up
            // children of the loaded clip.
            SetBundlPrefab("screen", "TwitchUsersScreen");
        }


        protected override void InitChilds()
        {
            // These are global scene lookups by object name, so they only succeed if those objects
            // exist when the screen initialises.
            _mainCamera = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>();
            _twitchInteractionalPanel = GameObject.Find("TwitchInteractionPanel");
            _cameraAligner = _mainCamera.GetComponent<Aligner>();

            _uiCamera = GameObject.Find("tk2dGuiCamera").GetComponent<tk2dCamera>();

            _lowerBorder = GameObject.Find("LowerBorder");
            _upperBorder = GameObject.Find("UpperBorder");

            // The panel root is found in two steps: first the Camera child of the clip, then
            // TwitchPanel under it.
            _mainParent = GOManager.GetChildByName(_clip, "Camera");
            _mainParent = GOManager.GetChildByName(_mainParent, "TwitchPanel");

            // InitPanels must run first because it assigns _usersPanel, which InitUsersPanel
            // reads.
            InitPanels();
            InitUsersPanel();
        }

        private void InitUsersPanel()
        {
            GameObject pointsParentGo = GOManager.GetChildByName(_usersPanel, "Points");
            _pointsList = GOManager.GetAllChilds(pointsParentGo);
            // Each child of Points is wrapped in a TwitchUserItem and starts hidden, so no empty
            // slot shows before RefreshActiveUsers runs.
            foreach (TwitchUserItem item in _pointsList.Select(t => new TwitchUserItem(t)))
            {
                _twitchUsersList.Add(item);
                item.ParentSetActive(false);
            }
        }

        public void ShowMessagePhrase(string username, string phrase, string usercolor, int badge)
        {
            Color c;
            // The result of TryParseHtmlString is not checked, so whatever it leaves in c is
            // passed on as the name colour.
            ColorUtility.TryParseHtmlString(usercolor, out c);

            string name = username + ":";
            // Long names are cut so the label stays short: a 16-character name like
            // "abcdefghijklmnop" becomes "abcdefghijklmn:". A name of 14 characters or fewer is
            // kept whole with the colon added.
            if (username.Length >= 15)
            {
                name = username.Substring(0, 14) + ":";
            }

            ShowMessage(name, phrase, c, badge);
        }

        private void ShowMessage(string username, string phrase, Color usercolor, int badge)
        {
            // The first step starts the fade-out of the placeholder. It also fades out a message
            // that is still visible, because SetVisiblePlaceHolder does that whenever the
            // container alpha is above zero.
            taskManager.AddInstantTask(new TaskAction(() => { SetVisiblePlaceHolder(false); }), false);

            // This step blocks the queue until both widgets are close to invisible (alpha under
            // 0.09). Without it, the text would change while the old message is still on screen.
            taskManager.AddTask(
                new TaskFunction(
                    () => Math.Abs(_messagePlaceholder.alpha) < 0.09f && Math.Abs(_messageContainer.alpha) < 0.09f),
                false);

            // The contents are swapped only after the fades, then the container fades back in. The
            // phrase is upper-cased, and the badge picks the avatar sprite through GetAvatar.
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                _messageUsername.SetText(username, false, usercolor);
                _messageText.SetText(phrase.ToUpper(), false, new Color());
                SetVisibleMessage(true);
                _messageAvatar.spriteName = GetAvatar(badge);
                _messageAvatar.MakePixelPerfect();
            }), false);
        }

        public void SetVisiblePlaceHolder(bool value)
        {
            // Any visible message is faded out along with the placeholder change, so the two
            // widgets are not shown fully at the same time.
            if (_messageContainer.alpha > 0f)
            {
                SetVisibleMessage(false);
            }

            float alpha = 0f;
            if (value)
            {
                alpha = 1f;
            }

            // The placeholder fade waits 1 second and then runs linearly for 0.5 seconds. Because
            // of this delay, the wait step in ShowMessage lasts at least that long when the
            // placeholder starts visible.
            HOTween.To(_messagePlaceholder, 0.5f, new TweenParms().Prop("alpha", alpha).Ease(EaseType.Linear).Delay(1f));
        }

        private void SetVisibleMessage(bool value)
        {
            float alpha = 0f;
            if (value)
            {
                alpha = 1f;
            }

            // The container fade has no delay and takes 0.5 seconds either way.
            HOTween.To(_messageContainer, 0.5f, new TweenParms().Prop("alpha", alpha).Ease(EaseType.Linear));
        }

        /// <summary>
        /// Builds random FriendData entries. Integer Random.Range excludes its upper bound, so this
        /// gives 5 to 29 friends, Uid lengths of 2 to 29, Points of 0 to 9998 and Badge values of 0
        /// to 16.
        /// </summary>
        private List<FriendData> GetTestList()
        {
            List<FriendData> friendsList = new List<FriendData>();
            int rangeValue = UnityEngine.Random.Range(5, 30);
            for (int i = 0; i < rangeValue; i++)
            {
                FriendData friend = new FriendData
                {
                    Uid = RandomString(UnityEngine.Random.Range(2, 30)),
                    Points = UnityEngine.Random.Range(0, 9999),
                    Color = RandomColor(),
                    Badge = UnityEngine.Random.Range(0, 17)
                };
                friendsList.Add(friend);
            }

            return friendsList;
        }

        private String RandomColor()
        {
            Color color;
            byte r = (byte) UnityEngine.Random.Range(0, 256);
            byte g = (byte) UnityEngine.Random.Range(0, 256);
            byte b = (byte) UnityEngine.Random.Range(0, 256);
            int a = 255;
            color = new Color(r, g, b, a);
            // Because a is the int 255, a / 255 is 1 and (1 - a / 255) is 0, so each channel
            // reduces to color.r, color.g or color.b. These hold the raw 0 to 255 values, since
            // the Color constructor does not clamp them. For example, r = 200 gives "C8".
            int R = (int) (a / 255 * color.r + (1 - a / 255) * color.r);
            int G = (int) (a / 255 * color.g + (1 - a / 255) * color.g);
            int B = (int) (a / 255 * color.b + (1 - a / 255) * color.b);
            string hex = "#" + R.ToString("X2") + G.ToString("X2") + B.ToString("X2");
            return hex;
        }

        public static String RandomString(int length)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            // Each of the length positions picks one random character from the 36 in chars, so
            // length 0 gives an empty string.
            return new string(Enumerable.Repeat(chars, length)
                .Select(s => s[UnityEngine.Random.Range(0, s.Length)]).ToArray());
        }

        public void RefreshActiveUsers()
        {
            // Users are ranked by Points, highest first, so the top scorers fill the first slots.
            List<FriendData> sortedlist =
                AppData.UserList.OrderByDescending(p => p.Points).ToList();

            int listLength = sortedlist.Count;
            int containerLenght = _twitchUsersList.Count;
            // Only as many users are shown as there are slots. With 8 users and 5 slots, only the
            // top 5 appear.
            if (listLength > containerLenght)
            {
                listLength = containerLenght;
            }

            // When the list is empty, every slot is hidden.
            if (listLength == 0)
            {
                for (int i = 0; i < containerLenght; i++)
                {
                    _twitchUsersList[i].ParentSetActive(false);
                }
            }
            else
            {
                for (int i = 0; i < containerLenght; i++)
                {
                    // With 3 users and 5 slots, slots 0 to 2 are refreshed and shown, and slots 3
                    // and 4 are hidden.
                    if (i < listLength)
                    {
                        _twitchUsersList[i].InitRefreshUser(sortedlist[i]);
                        _twitchUsersList[i].ParentSetActive(true);
                    }
                    else
                    {
                        _twitchUsersList[i].ParentSetActive(false);
                    }
                }
            }
        }


        void InitPanels()
        {
            _messagePanel = GOManager.GetChildByName(_mainParent, "MessagePanel");
            _commandsPanel = GOManager.GetChildByName(_mainParent, "CommandsPanel");
            _usersPanel = GOManager.GetChildByName(_mainParent, "UsersPanel");

            GameObject header = GOManager.GetChildByName(_messagePanel, "HeadPanel");
            // The header label is translated once here and is not updated later.
            _messageHeader = new NGUITextLabel(GOManager.GetChildByName(header, "Label"), false);
            _messageHeader.SetText(Lang.Transl("message").ToUpper(), false, new Color());

            
            GameObject messageParentGo = GOManager.GetChildByName(_messagePanel, "MessageContainer");
            _messageContainer = messageParentGo.GetComponent<UIWidget>();

            _bribePanel = GOManager.GetChildByName(_commandsPanel, "BribeContainer");
            _bribeCount = new NGUITextLabel(GOManager.GetChildByName(_bribePanel, "Count"), false);
            _bribeRequired = new NGUITextLabel(GOManager.GetChildByName(_bribePanel, "Required"), false);

            _messageAvatar = GOManager.GetChildByName(messageParentGo, "AvatarSection").GetComponent<UISprite>();
            _messageUsername = new NGUITextLabel(GOManager.GetChildByName(messageParentGo, "UsernameLabel"), false);
            _messageText = new NGUITextLabel(GOManager.GetChildByName(messageParentGo, "MessageLabel"), false);


            GameObject placeholderParentGo = GOManager.GetChildByName(_messagePanel, "PlaceholderContainer");
            _messagePlaceholder = placeholderParentGo.GetComponent<UIWidget>();

            // Start state: the placeholder is fully visible and the message container is
            // transparent. The first ShowMessage therefore waits for the placeholder fade.
            _messagePlaceholder.alpha = 1f;
            _messageContainer.alpha = 0f;
            
            GameObject serverParentGo = GOManager.GetChildByName(_usersPanel, "TwitchLogoBackground");
            _serverStatus = new NGUITextLabel(GOManager.GetChildByName(serverParentGo, "ServerStatus"), false);
        }

        void SetUpTwitchUsersUI()
        {
            // The Aligner is disabled before the cameras are moved so that it does not reposition
            // the main camera afterwards.
            _cameraAligner.enabled = false;

            // Both cameras get the same viewport rect, which is twice as tall as a full-screen one
            // and shifted left.
            Rect mainTargetRect = new Rect(-0.219f, 0.003f, 1f, 2f);
            Rect uiTargetRect = new Rect(-0.219f, 0.003f, 1f, 2f);
            Vector3 targetMainPos = _mainCamera.transform.position;

            // The main camera height depends on the current level: level 7 uses 160, and all other
            // levels use 142.
            if (Assets.Scripts.Controllers.Game.GameController.Instance.currentLevelNum == 7)
            {
                targetMainPos.y = 160f;
            }
            else
            {
                targetMainPos.y = 142f;
            }

            Vector3 targetUIPos = _uiCamera.transform.position;
            targetUIPos.y = -49f;

            // The panel is looked up again if the earlier Find in InitChilds returned null.
            if (_twitchInteractionalPanel == null)
            {
                _twitchInteractionalPanel = GameObject.Find("TwitchInteractionPanel");
            }
            Vector3 targetTwitchPanelPos = _twitchInteractionalPanel.transform.position;
            targetTwitchPanelPos.y = 340f;

            _mainCamera.CameraSettings.rect = mainTargetRect;
            _mainCamera.transform.position = targetMainPos;
            _uiCamera.CameraSettings.rect = uiTargetRect;
            _uiCamera.transform.position = targetUIPos;
            _twitchInteractionalPanel.transform.position = targetTwitchPanelPos;
            _lowerBorder.SetActive(false);
            _upperBorder.SetActive(false);
        }

        protected override void OnShow()
        {
            // The layout is set before the users and status are filled in. All three steps run on
            // every show, so the ranking and status reflect the current data each time.
            SetUpTwitchUsersUI();
            RefreshActiveUsers();
            UpdateServerStatus();
        }

        protected override void OnHide()
        {
            ResetTwitchUsersUI();
        }

        /// <summary>
        /// Undoes SetUpTwitchUsersUI: both viewport rects go back to full screen (0, 0, 1, 1), the
        /// UI camera returns to y = 0, and the borders are shown again. The main camera and panel
        /// positions are not written here.
        /// </summary>
        void ResetTwitchUsersUI()
        {
            _cameraAligner.enabled = true;
            _mainCamera.CameraSettings.rect = new Rect(0f, 0f, 1f, 1f);
            _uiCamera.CameraSettings.rect = new Rect(0f, 0f, 1f, 1f);
            Vector3 targetUIPos = _uiCamera.transform.position;
            targetUIPos.y = 0f;
            _uiCamera.transform.position = targetUIPos;
            _lowerBorder.SetActive(true);
            _upperBorder.SetActive(true);
        }

        /// <summary>
        /// Looks up the debug widgets under the Util child and connects the submit button to
        /// SubmitButton. Every other debug method uses the fields set here, so this must run first.
        /// </summary>
        void InitUtil()
        {
            _util = GOManager.GetChildByName(_mainParent, "Util");

            GameObject mainlabel = GOManager.GetChildByName(_util, "mainLabel");
            _textLabel = mainlabel.GetComponent<UILabel>();

            GameObject uilabel = GOManager.GetChildByName(_util, "uiLabel");
            _uitextLabel = uilabel.GetComponent<UILabel>();;

            GameObject mainPoslb = GOManager.GetChildByName(_util, "mainPosLabel");
            _mainPosLabel = mainPoslb.GetComponent<UILabel>();;

            GameObject panelPoslb = GOManager.GetChildByName(_util, "panelPosLabel");
            _panelPosLabel = panelPoslb.GetComponent<UILabel>();;

            GameObject uiPoslb = GOManager.GetChildByName(_util, "uiPosLabel");
            _uiPosLabel = uiPoslb.GetComponent<UILabel>();;


            GameObject submitButton = GOManager.GetChildByName(_util, "SubmitButton");
            _submitButton = submitButton.GetComponent<UIButton>();

            GameObject mainPosYInput = GOManager.GetChildByName(_util, "mainPosYInput");
            _mainPosYInput = mainPosYInput.GetComponent<UIInput>();;

            GameObject panelPosYInput = GOManager.GetChildByName(_util, "panelPosYInput");
            _panelPosYInput = panelPosYInput.GetComponent<UIInput>();;

            GameObject uiPosYInput = GOManager.GetChildByName(_util, "uiPosYInput");
            _uiPosYInput = uiPosYInput.GetComponent<UIInput>();;

            GameObject mainViewYInput = GOManager.GetChildByName(_util, "mainViewYInput");
            _mainViewYInput = mainViewYInput.GetComponent<UIInput>();

            GameObject uiViewYInput = GOManager.GetChildByName(_util, "uiViewYInput");
            _uiViewYInput = uiViewYInput.GetComponent<UIInput>();

            GameObject mainViewXInput = GOManager.GetChildByName(_util, "mainViewXInput");
            _mainViewXInput = mainViewXInput.GetComponent<UIInput>();

            GameObject uiViewXInput = GOManager.GetChildByName(_util, "uiViewXInput");
            _uiViewXInput = uiViewXInput.GetComponent<UIInput>();

            GameObject mainViewHInput = GOManager.GetChildByName(_util, "mainViewHInput");
            _mainViewHInput = mainViewHInput.GetComponent<UIInput>();

            GameObject uiViewHInput = GOManager.GetChildByName(_util, "uiViewHInput");
            _uiViewHInput = uiViewHInput.GetComponent<UIInput>();

            EventDelegate.Add(_submitButton.onClick, SubmitButton);
        }

        /// <summary>
        /// Applies the debug inputs to the camera rects (x, y, height) and to the Y positions of
        /// the main camera, the interaction panel and the UI camera. float.Parse throws on text
        /// that is not a number, and any settings applied before that point stay changed.
        /// </summary>
        void SubmitButton()
        {
            Rect mainTargetRect = _mainCamera.CameraSettings.rect;
            mainTargetRect.y = float.Parse(_mainViewYInput.value);
            mainTargetRect.x = float.Parse(_mainViewXInput.value);
            mainTargetRect.height = float.Parse(_mainViewHInput.value);
            _mainCamera.CameraSettings.rect = mainTargetRect;

            Rect uiTargetRect = _uiCamera.CameraSettings.rect;
            uiTargetRect.y = float.Parse(_uiViewYInput.value);
            uiTargetRect.x = float.Parse(_uiViewXInput.value);
            uiTargetRect.height = float.Parse(_uiViewHInput.value);
            _uiCamera.CameraSettings.rect = uiTargetRect;

            Vector3 targetMainPos = _mainCamera.transform.position;
            targetMainPos.y = float.Parse(_mainPosYInput.value);
            _mainCamera.transform.position = targetMainPos;

            Vector3 targetTwitchPanelPos = _twitchInteractionalPanel.transform.position;
            targetTwitchPanelPos.y = float.Parse(_panelPosYInput.value);
            _twitchInteractionalPanel.transform.position = targetTwitchPanelPos;

            Vector3 targetUIPos = _uiCamera.transform.position;
            targetUIPos.y = float.Parse(_uiPosYInput.value);
            _uiCamera.transform.position = targetUIPos;
        }

        /// <summary>
        /// Writes the current rects and positions of both cameras and the panel into the debug
        /// labels, so values can be read back after using SubmitButton.
        /// </summary>
        void ChangeTextDebug()
        {
            _textLabel.text = "MAIN : " + _mainCamera.CameraSettings.rect.ToString().ToUpper();
            _uitextLabel.text = "UI : " + _uiCamera.CameraSettings.rect.ToString().ToUpper();

            _mainPosLabel.text = "MAIN POS : " + _mainCamera.transform.position;
            _panelPosLabel.text = "PANEL POS : " + _twitchInteractionalPanel.transform.position;
            _uiPosLabel.text = "UI POS : " + _uiCamera.transform.position;
        }

        /// <summary>
        /// Fills the debug inputs with the current values, so submitting without edits leaves the
        /// layout unchanged. The panel is looked up again here if its reference is null.
        /// </summary>
        void InitInputs()
        {
            _mainPosYInput.value = _mainCamera.transform.position.y.ToString();
            if (_twitchInteractionalPanel == null)
            {
                _twitchInteractionalPanel = GameObject.Find("TwitchInteractionPanel");
            }
            _panelPosYInput.value = _twitchInteractionalPanel.transform.position.y.ToString();
            _uiPosYInput.value = _uiCamera.transform.position.y.ToString();

            _mainViewYInput.value = _mainCamera.CameraSettings.rect.y.ToString();
            _uiViewYInput.value = _uiCamera.CameraSettings.rect.y.ToString();

            _mainViewXInput.value = _mainCamera.CameraSettings.rect.x.ToString();
            _uiViewXInput.value = _uiCamera.CameraSettings.rect.x.ToString();

            _mainViewHInput.value = _mainCamera.CameraSettings.rect.height.ToString();
            _uiViewHInput.value = _uiCamera.CameraSettings.rect.height.ToString();
        }


        /// <summary>
        /// Badges 1 to 17 each map to their own large icon. Badge 0 and any number outside 1 to 17
        /// fall back to the same icon as badge 1.
        /// </summary>
        string GetAvatar(int index)
        {
            switch (index)
            {
                case 1:
                    return "icon_ph_big";
                case 2:
                    return "icon_p_big";
                case 3:
                    return "icon_h_big";
                case 4:
                    return "icon_star_big";
                case 5:
                    return "icon_circle_big";
                case 6:
                    return "icon_romb_big";
                case 7:
                    return "icon_romb2_big";
                case 8:
                    return "icon_square_big";
                case 9:
                    return "icon_triangle_big";
                case 10:
                    return "icon_triangle2_big";
                case 11:
                    return "icon_mask_big";
                case 12:
                    return "icon_face_big";
                case 13:
                    return "icon_pills_big";
                case 14:
                    return "icon_sheriff_big";
                case 15:
                    return "icon_beer_big";
                case 16:
                    return "icon_knives_big";
                case 17:
                    return "icon_lips_big";
                default:
                    return "icon_ph_big";
            }
        }

        public void UpdateBribeInfo()
        {
            _bribeRequired.SetText("$" + AppData.bribeRequired.ToString(), false, new Color());
            // The count turns green once it reaches the required amount, equality included. For
            // example, a count of 40 against 50 required shows "$40" in red.
            if (AppData.bribeCount < AppData.bribeRequired)
            {
                _bribeCount.SetText("$" + AppData.bribeCount.ToString(), false, Color.red);
            }
            else
            {
                _bribeCount.SetText("$" + AppData.bribeCount.ToString(), false, Color.green);
            }
        }

        public void UpdateServerStatus()
        {
            // The label is set on each OnShow and whenever this method is called, so it can go out
            // of date between calls.
            if (ServerInteractionController.IsConnected())
            {
                _serverStatus.SetText("CONNECTED", false, Color.green);
            }
            else
            {
                _serverStatus.SetText("DISCONNECTED", false, Color.red);
            }
        }
    }
}
