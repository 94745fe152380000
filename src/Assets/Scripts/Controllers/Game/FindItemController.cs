using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Item;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    /// <summary>
    /// The "item found" window of the game screen (GUI child "FindItemWindow"): Show puts the
    /// found item's icon (Items/&lt;tid&gt;) in it and shows it for ShowFrames frames (a plain default).
    /// </summary>
    public class FindItemController
    {
        private const int ShowFrames = 120;

        private GameObject _window;
        private GameObject _icon;
        private int _framesLeft;

        public void Init()
        {
            _window = GOManager.GetChildByName(GameController.Instance.GuiContainer, "FindItemWindow");
            _window.SetActive(false);
            _icon = null;
            _framesLeft = 0;
            FrameCreator.AddNormal(CountDown);
        }

        public void Show(ItemTemplate.ItemTidE tid)
        {
            if (_icon != null)
            {
                GOManager.Destroy(_icon);
            }
            _icon = GOManager.LoadFromResources("Items/" + tid, _window);
            _window.SetActive(true);
            _framesLeft = ShowFrames;
        }

        private void CountDown()
        {
            if (_framesLeft <= 0)
            {
                return;
            }
            _framesLeft--;
            if (_framesLeft == 0)
            {
                _window.SetActive(false);
            }
        }
    }
}
