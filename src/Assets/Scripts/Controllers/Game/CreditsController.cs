/*
 * Scrolls the credits text up over a background, then fades the background and returns to the
 * title menu. Start finds the "Background" and "Text" children and begins at once. A HOTween tween
 * moves the text, and its completion callback starts the fade, whose end quits the level.
 */
using Holoville.HOTween;
using UnityEngine;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.Controllers.Game
{
    public class CreditsController : MonoBehaviour
    {
        private GameObject _text;
        private GameObject _background;
        private Vector3 _startPos;

        void Start()
        {

            _background = GOManager.GetChildByName( gameObject, "Background");
            _text = GOManager.GetChildByName(_background, "Text");
            StartCredits();
        }

        void StartCredits()
        {

            Show();
            // Moves the text 1400 units up relative to its starting position (the true flag),
            // linearly over 55 seconds.
            HOTween.To(_text.transform, 55, new TweenParms().Prop("localPosition", new Vector3(0, 1400f, 0), true)
                .Ease(EaseType.Linear).OnComplete(CompleteTween));
        }

        void CompleteTween()
        {
            Hide();
        }

        void Show()
        {
            _background.SetActive(true);
        	_text.SetActive(true);
        }

        void Hide()
        {
			FadeOut(_background);
			_text.SetActive(false);
        }

        void FadeOut(GameObject _go)
        {
            Alpha alpha = new Alpha(_go);
            // The fade starts from half opacity rather than full.
            alpha.SetAlpha(0.5);

            alpha.OnFadeOut =
                delegate
                {
                    _go.SetActive(false);
					// Quitting is the last step, after the background has faded and been
					// deactivated.
					GameController.Instance.QuitLevel(AppLoaderMainMenu.AppLoaderAction.OpenTitleMenu,"MainMenu");
                };
            alpha.FadeOut(0, 20);
        }
    }
}//namespace
