using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.View.Interface
{
    /// <summary>
    /// The vote panel of Twitch play on the game's interface: the three actions of a round with
    /// their commands and shares of the votes, a line of information, the logos of voting and of
    /// an action playing, and a bar for the time left. Its children: Clip, holding Info (UILabel),
    /// VoteLogo, PlayLogo, ProgressBar (its x scale is the time left) and Action0..Action2, each
    /// with Title and Votes (UILabel) and ActiveBg (shown on the winner).
    /// </summary>
    public class TwitchInteractionPanel : MonoBehaviour
    {
        public const string TWITCH_INFO_VOTE = "VOTE IN CHAT: 1, 2 OR 3";
        public const string TWITCH_INFO_ACTIVATED = "EVENT ACTIVATED!";
        private const string TWITCH_INFO_DISCONNECTED = "TWITCH CHAT DISCONNECTED";
        private const string TWITCH_INFO_DISABLED = "NO TWITCH VOTES ON THIS LEVEL";

        private const int ActionCount = 3;

        public GameObject Clip;

        private UILabel _info;
        private GameObject _voteLogo;
        private GameObject _playLogo;
        private GameObject _progressBar;
        private readonly UILabel[] _titles = new UILabel[ActionCount];
        private readonly UILabel[] _votes = new UILabel[ActionCount];
        private readonly GameObject[] _activeBgs = new GameObject[ActionCount];

        private int _progressStartFrame;
        private int _progressFrames;

        public void Init()
        {
            Clip = GOManager.GetChildByName(gameObject, "Clip");
            _info = GOManager.GetChildByName(Clip, "Info").GetComponent<UILabel>();
            _voteLogo = GOManager.GetChildByName(Clip, "VoteLogo");
            _playLogo = GOManager.GetChildByName(Clip, "PlayLogo");
            _progressBar = GOManager.GetChildByName(Clip, "ProgressBar");
            for (int i = 0; i < ActionCount; i++)
            {
                GameObject action = GOManager.GetChildByName(Clip, "Action" + i);
                _titles[i] = GOManager.GetChildByName(action, "Title").GetComponent<UILabel>();
                _votes[i] = GOManager.GetChildByName(action, "Votes").GetComponent<UILabel>();
                _activeBgs[i] = GOManager.GetChildByName(action, "ActiveBg");
            }
            _progressFrames = 0;
        }

        public void UpdateTwitchInfo(string info)
        {
            _info.text = info;
        }

        public void ShowVoteActionLogo()
        {
            _voteLogo.SetActive(true);
            _playLogo.SetActive(false);
        }

        public void ShowPlayActionLogo()
        {
            _voteLogo.SetActive(false);
            _playLogo.SetActive(true);
        }

        /// <summary>Shows the action's name and the command that votes for it, as "1. NAME".</summary>
        public void SetActionTitle(int index, string name, string command)
        {
            _titles[index].text = command + ". " + name;
        }

        /// <summary>The action's share of all votes, in whole percent.</summary>
        public void UpdateProgress(int index, int votes, int totalVotes)
        {
            int percent = totalVotes > 0 ? votes * 100 / totalVotes : 0;
            _votes[index].text = percent + "%";
        }

        /// <summary>Marks the winner: its background on, the others off.</summary>
        public void ChangeTwitchActionTo(int index)
        {
            for (int i = 0; i < ActionCount; i++)
            {
                _activeBgs[i].SetActive(i == index);
            }
        }

        public void DisableActiveBg()
        {
            for (int i = 0; i < ActionCount; i++)
            {
                _activeBgs[i].SetActive(false);
            }
        }

        /// <summary>Fills the bar and stops its countdown.</summary>
        public void RestoreProgressBar()
        {
            _progressFrames = 0;
            SetProgress(1f);
        }

        /// <summary>Empties the bar over that many frames from now.</summary>
        public void AnimateProgressBar(int frames)
        {
            _progressStartFrame = Time.frameCount;
            _progressFrames = frames;
            SetProgress(1f);
        }

        public void SetDisconectedState()
        {
            RestoreProgressBar();
            DisableActiveBg();
            _info.text = TWITCH_INFO_DISCONNECTED;
        }

        public void SetDisabledState()
        {
            RestoreProgressBar();
            DisableActiveBg();
            _voteLogo.SetActive(false);
            _playLogo.SetActive(false);
            _info.text = TWITCH_INFO_DISABLED;
        }

        public void Destroy()
        {
            Object.Destroy(gameObject);
        }

        public void Update()
        {
            if (_progressFrames > 0)
            {
                SetProgress(1f - Mathf.Clamp01((Time.frameCount - _progressStartFrame) / (float) _progressFrames));
            }
        }

        private void SetProgress(float left)
        {
            Vector3 scale = _progressBar.transform.localScale;
            _progressBar.transform.localScale = new Vector3(left, scale.y, scale.z);
        }
    }
}
