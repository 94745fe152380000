/*
 * Tints its own sprite with a cycling hue. Start makes it transparent; each FixedUpdate then
 * raises alpha by 0.01 until it reaches 0.5, which takes about 50 steps, and advances the hue by
 * 0.01, wrapping it to 0 after 1, so one colour cycle takes about 100 steps.
 */
using Assets.Scripts.Core.SpriteManager;
using Assets.Scripts.Utilites.Addons;
using UnityEngine;


namespace Assets.Scripts.Controllers.Game
{
    public class Screenflash : MonoBehaviour
    {
        private tk2dSprite _flashSprite;

        private void Start()
        {
            _flashSprite = gameObject.GetComponent<tk2dSprite>();
            SpriteManager.SetAlpha(_flashSprite, 0f);
        }

        private void FixedUpdate()
        {
            if (_flashSprite == null)
                return;

            var tempAlpha = _flashSprite.color.a;
            if (tempAlpha < 0.5f)
            {
                tempAlpha += 0.01f;
                SpriteManager.SetAlpha(_flashSprite, tempAlpha);
            }
            var hc = HSBColor.FromColor(_flashSprite.color);
            hc.h += 0.01f;
            if (hc.h > 1.0f)
            {
                hc.h = 0;
            }
            _flashSprite.color = HSBColor.ToColor(hc);
        }
    }
}
