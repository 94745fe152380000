/*
 * Unity component on a GestureButton clip that forwards mouse hovers to the button.
 */
using UnityEngine;
using App.Core.ButtonsManager;
using Assets.Scripts.Controllers.Game;

namespace Assets.Scripts.Core.ButtonsManager
{
	public class MouseOverHandler:MonoBehaviour
	{
		private GestureButton button;
		public void Init(GestureButton button)
		{
			this.button = button;
		}

		/// <summary>
		/// Unity calls this every frame the pointer is over the collider; it reaches MouseOver only
		/// when the button's hover flag is set, the button is Active and MenuInputManager has mouse
		/// control.
		/// </summary>
		public void OnMouseOver()
		{
			if (button != null)
			{
				if (button.GetMouseOver())
				{
					if (button.Active)
					{
						if (MenuInputManager.Instance.mouseControl)
						{
							button.MouseOver();
						}
					}
				}
			}
		}

		public void OnMouseExit()
		{
		}

		public void Destruct()
		{
			button = null;
		}
	}
}
