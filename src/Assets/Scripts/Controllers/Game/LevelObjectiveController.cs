/*
 * Shows an objective line that types itself out three characters at a time and pulses between full
 * and half opacity until it is hidden. Init caches the children, parents the clip to the GUI
 * container and then hides it straight away. Hide clears _playTextAnimation, which only Init sets,
 * so later ShowObjectiveText calls still queue the typed text but do not pulse. Destruct cleans
 * the task queue before destroying the objects.
 */
using System;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
	public class LevelObjectiveController : MonoBehaviour
	{
		private GameObject _clip;

		private tk2dCamera _camera;

		private GameObject _bg;
		private tk2dTextMesh _objectiveText;
		private string _text;
		private bool _completed;
		public Action Oncomplete;
		private bool _playTextAnimation;
		readonly TaskExecutor _taskExecutor = new TaskExecutor();

		public void OnEnable()
		{
		}

		public void Init()
		{
			_clip = gameObject;
			_clip.SetActive(true);
			_bg = GOManager.GetChildByName(_clip, "Bg");
			_objectiveText = GOManager.GetChildByName(_clip, "ObjectiveText").GetComponent<tk2dTextMesh>();
			_objectiveText.text = string.Empty;
			_objectiveText.Commit();

			_camera = FindObjectOfType<tk2dCamera>();

			_playTextAnimation = true;

		    _bg.SetActive(true);
			ShowObjectiveText("Objective: kill them all!");
			GOManager.SetParent(GameController.Instance.GuiContainer, _clip, false);
			GOManager.SetZ(_clip, 0);
		    transform.localScale = Vector3.one;
            Hide();
		}

		public void ShowObjectiveText(string tweenString)
		{
			_taskExecutor.Clean();

			_objectiveText.text = string.Empty;
			_objectiveText.maxChars = tweenString.Length + 1;
			// For example, 25 characters give 25 / 3 = 8 prefixes of 3, 6, and so on up to 24
			// characters, and the next line adds the full text so that any remainder still
			// appears.
			for (int i = 1; i <= tweenString.Length / 3; i++)
			{
				_taskExecutor.AddInstantTask(new TaskAction(SetDialogText, tweenString.Substring(0, i * 3)));
			}
			_taskExecutor.AddInstantTask(new TaskAction(SetDialogText, tweenString));

			AnimateTextToShadow();
		}

		public void Hide()
		{
			_playTextAnimation = false;
			var alpha = new Alpha(_clip);
            alpha.SetAlpha(1);
		    alpha.OnFadeOut = () =>
		    {
		        alpha.Destruct();
                if (_clip != null)
                {
                    _clip.SetActive(false);
                }
		    };
            alpha.FadeOut(0, 20, 100);
		}

		public void Destruct()
		{
			_camera = null;
			_objectiveText = null;
			_playTextAnimation = false;

			_taskExecutor.Clean();
            GOManager.Destroy(_bg);
			GOManager.Destroy(_clip);
		}

		private void PlaySound()
		{
		}

		private void AnimateTextToShadow()
		{
            
			// Each half of the loop destroys its Alpha in the callback before starting the other
			// half, and the chain stops only once _playTextAnimation is false.
			if (!_playTextAnimation) return;

			var alpha = new Alpha(_objectiveText.gameObject);
            alpha.SetAlpha(1);
			alpha.OnFadeOut =
				() =>
				{
					alpha.Destruct();
					AnimateTextToNormal();
				};
		    
			alpha.FadeOut(0.5f, 20, 0);
		}

		private void AnimateTextToNormal()
		{
			if (!_playTextAnimation) return;

			var alpha = new Alpha(_objectiveText.gameObject);
			alpha.SetAlpha(0.5f);
			alpha.OnFadeIn =
				() =>
				{
					alpha.Destruct();
					AnimateTextToShadow();
				};
		    alpha.FadeIn(1, 20);
		}


		private void SetDialogText(string text)
		{
			_objectiveText.text = text.ToUpper();
			_objectiveText.Commit();
		}
	}
}
