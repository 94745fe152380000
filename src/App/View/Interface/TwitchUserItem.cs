using App.Data;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace App.View.Interface
{
    /// <summary>
    /// One slot of the Twitch users list: a viewer's name in the viewer's colour, points and badge.
    /// The slot object has the children Username and Points (UILabel) and Badge (UISprite).
    /// </summary>
    public class TwitchUserItem
    {
        /// <summary>Badge icons by badge number; 0 and unknown numbers show the first.</summary>
        private static readonly string[] BadgeSprites =
        {
            "icon_ph", "icon_ph", "icon_p", "icon_h", "icon_star", "icon_circle", "icon_romb", "icon_romb2",
            "icon_square", "icon_triangle", "icon_triangle2", "icon_mask", "icon_face", "icon_pills",
            "icon_sheriff", "icon_beer", "icon_knives", "icon_lips"
        };

        private readonly GameObject _parent;
        private readonly UILabel _username;
        private readonly UILabel _points;
        private readonly UISprite _badge;

        public TwitchUserItem(GameObject parent)
        {
            _parent = parent;
            _username = GOManager.GetChildByName(parent, "Username").GetComponent<UILabel>();
            _points = GOManager.GetChildByName(parent, "Points").GetComponent<UILabel>();
            _badge = GOManager.GetChildByName(parent, "Badge").GetComponent<UISprite>();
        }

        public void ParentSetActive(bool value)
        {
            _parent.SetActive(value);
        }

        /// <summary>Shows this viewer in the slot; a colour that does not parse leaves white.</summary>
        public void InitRefreshUser(FriendData user)
        {
            Color color;
            if (!ColorUtility.TryParseHtmlString(user.Color, out color))
            {
                color = Color.white;
            }
            _username.text = user.Uid;
            _username.color = color;
            _points.text = user.Points.ToString();
            int badge = user.Badge >= 0 && user.Badge < BadgeSprites.Length ? user.Badge : 0;
            _badge.spriteName = BadgeSprites[badge];
        }
    }
}
