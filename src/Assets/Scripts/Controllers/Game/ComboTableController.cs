/*
 * Shows combo announcement animations loaded from the "Gui/ComboTable" prefab. Init loads the
 * prefab, parents it under the given GUI object and finds one sprite animator per child: Combo,
 * Danger, Destructor, FireShow and SecretAgent. ShowComboTableAnimation queues a play request on a
 * TaskExecutor. Each animation fades out and hides itself once it finishes. Init must run before
 * any show request.
 */
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Npc;
using UnityEngine;
namespace Assets.Scripts.Controllers.Game
{
	public class ComboTableController : MonoBehaviour
	{
		
		/// <summary>
		/// No has no animation, so requesting it does nothing.
		/// </summary>
		public enum ComboTableE{
			No,
			Combo,
			Danger,
			Destructor,
			FireShow,
			SecretAgent
		}
		
		private GameObject guiParent;
		private GameObject clip;
		
		private tk2dSpriteAnimator comboAnimation;
		private tk2dSpriteAnimator dangerAnimation;
		private tk2dSpriteAnimator destructorAnimation;
		private tk2dSpriteAnimator fireShowAnimation;
		private tk2dSpriteAnimator secretAgentAnimation;
		
		/// <summary>
		/// Holds the queued play tasks and the pause that follows each request.
		/// </summary>
		private TaskExecutor taskManager = new TaskExecutor();
		
		
		
		
		public void Init(GameObject parent)
		{
			guiParent = parent;
			clip = GOManager.LoadFromResources("Gui/ComboTable");
			GOManager.SetParent(guiParent, clip);
			
			comboAnimation = GOManager.GetChildByName(clip, "Combo").GetComponent<tk2dSpriteAnimator>();
			dangerAnimation = GOManager.GetChildByName(clip, "Danger").GetComponent<tk2dSpriteAnimator>();
			destructorAnimation = GOManager.GetChildByName(clip, "Destructor").GetComponent<tk2dSpriteAnimator>();
			fireShowAnimation = GOManager.GetChildByName(clip, "FireShow").GetComponent<tk2dSpriteAnimator>();
			secretAgentAnimation = GOManager.GetChildByName(clip, "SecretAgent").GetComponent<tk2dSpriteAnimator>();
		}
		
		public void Destruct(){
			GOManager.Destroy(clip);
		}
		
		public void ShowComboTableAnimation(ComboTableE type){
			// Every case queues the same steps: a task that plays the matching animator, then
			// Pause(10) on the same executor.
			switch(type){
			case ComboTableE.Combo:
				taskManager.AddInstantTask(new TaskAction(delegate
				{
					ShowComboAnimation(comboAnimation);
				}));
				
				taskManager.Pause(10);
				
				break;
				
			case ComboTableE.Danger:
				taskManager.AddInstantTask(new TaskAction(delegate
				{
					ShowComboAnimation(dangerAnimation);
				}));
				
				taskManager.Pause(10);
				break;
			case ComboTableE.Destructor:
				taskManager.AddInstantTask(new TaskAction(delegate
				{
					ShowComboAnimation(destructorAnimation);
				}));
				taskManager.Pause(10);
				break;
			case ComboTableE.FireShow:
				taskManager.AddInstantTask(new TaskAction(delegate
				{
					ShowComboAnimation(fireShowAnimation);
				}));
				
				taskManager.Pause(10);
				break;
			case ComboTableE.SecretAgent:
				taskManager.AddInstantTask(new TaskAction(delegate
				{
					ShowComboAnimation(secretAgentAnimation);
				}));
				taskManager.Pause(10);
				break;
			}
		}
		
		private void ShowComboAnimation(tk2dSpriteAnimator animation){
			// Creates a new Alpha on each show and destroys it after its fade, so repeated shows
			// do not share fade state.
			Alpha alpha = new Alpha(animation.gameObject);
			
			animation.gameObject.SetActive(true);
			animation.Play();
			// Assigning rather than adding replaces the handler left by any earlier show of this
			// animator.
			animation.AnimationCompleted = delegate
			{
				// The fade starts only after the animation has finished playing. Afterwards the
				// object is deactivated, ready for the next show.
				alpha.FadeOut(0, 10, 100);
				
				alpha.OnFadeOut = delegate
				{
					animation.gameObject.SetActive(false);
					alpha.Destruct();
				};
				
			};
		}
		
		
	}
}
