/*
 * Drives the on-screen combo multiplier under the game GUI's "ComboMult" object. It shows a
 * localized "COMBO: " title, the current count as "NX", and a "PrevScore" plate that shows the
 * last streak's count once a new streak begins. Each text is drawn twice, as text and shadow,
 * through TKText pairs. Init must run first because it finds every child. UpdateComboMult then
 * shows the panel, and a per-frame check hides it after HIDE_TIME frames without an update.
 */
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using UnityEngine;
namespace Assets.Scripts.Controllers.Game.Combo
{
    using App.View;
	using Assets.Scripts.Core.Effects;
	
	public class GuiComboController : MonoBehaviour
    {

        public GameObject Clip;
		/// <summary>
		/// Measured in frames and compared against Time.frameCount.
		/// </summary>
		private const int HIDE_TIME = 200;

		private TKText title;
		private TKText titleShadow;

		private TKText comboMult;
		private TKText comboMultShadow;

		private GameObject prevmult;
		private TKText prevComboMult;
		private TKText prevComboMultShadow;


		public void Init()
		{
			Clip = Assets.Scripts.Core.GameObjectManager.GOManager.GetChildByName(GameController.Instance.GuiContainer, "ComboMult");
			Clip.SetActive(false);


			GameObject ttgo = GOManager.GetChildByName(Clip, "Title");
			title = new TKText(GOManager.GetChildByName(ttgo, "TitleText"));
			titleShadow = new TKText(GOManager.GetChildByName(ttgo, "TitleShadow"));

			GameObject ptg = Assets.Scripts.Core.GameObjectManager.GOManager.GetChildByName(Clip, "Score");
			comboMult = new TKText(Assets.Scripts.Core.GameObjectManager.GOManager.GetChildByName(ptg, "ScoreText"));
			comboMultShadow = new TKText(Assets.Scripts.Core.GameObjectManager.GOManager.GetChildByName(ptg, "ScoreShadow"));

			prevmult=Assets.Scripts.Core.GameObjectManager.GOManager.GetChildByName(Clip, "PrevScore");
			prevComboMult = new TKText(GOManager.GetChildByName(prevmult, "ScoreText"));
			prevComboMultShadow = new TKText(GOManager.GetChildByName(prevmult, "ScoreShadow"));
			 			
			prevmult.SetActive(false);

			UpdateTitle(Lang.Transl("COMBO").ToUpper() + ": ");
		}

		public void UpdateTitle(string text)
		{
			title.SetText(text);
			titleShadow.SetText(text);
		}

        /// <summary>
        /// Frame of the most recent UpdateComboMult, used by the hide check.
        /// </summary>
        int lastTime = 0;
        /// <summary>
        /// Highest count shown in the current streak.
        /// </summary>
        int comboMultCount = 0;
		public void UpdateComboMult(int text)
		{
			// Registers the hide check with FrameCreator on every call.
			FrameCreator.AddNormal(CheckHideComboMult, 0.25f);

            // A count not above the stored one means a new streak: the old count moves to the
            // PrevScore plate and the display restarts at 1. For example, with 4 stored, a call
            // with 1 shows "4X" on PrevScore and "1X" here.
            if (text > comboMultCount)
            {
                comboMultCount = text;
            }
            else
            {
                UpdatePrevComboMult();
                comboMultCount = text = 1;
            }

			comboMult.SetText(text + "X");
			comboMultShadow.SetText(text + "X");
			Clip.SetActive(true);
            lastTime = Time.frameCount;
		}
                
        public void UpdatePrevComboMult()
        {
			Debug.Log("UpdatePrevComboMult");
            prevmult.SetActive(true);
            prevComboMult.SetText(comboMultCount + "X");
            prevComboMultShadow.SetText(comboMultCount + "X");
        }

        private void CheckHideComboMult()
        {
            // Hides after 200 frames with no update. Resetting lastTime means an idle panel is
            // hidden again only after another 200 frames.
            if (Time.frameCount - lastTime >= HIDE_TIME)
            {
                lastTime = Time.frameCount;
                Hide();
            }
        }


		public void Destruct()
		{
			GOManager.Destroy(Clip);

			title = null;
			titleShadow = null;

			comboMult = null;
			comboMultShadow = null;

			FrameCreator.RemoveNormal(CheckHideComboMult);
		}



		public void Hide()
		{
		    // Does nothing until Init has found both objects.
		    if(Clip!=null&&prevmult!=null){
                Clip.SetActive(false);
                prevmult.SetActive(false);
            }
		}

        /// <summary>
        /// With the stored count at 0, the next update with any positive count counts as a rise, so
        /// no PrevScore plate appears.
        /// </summary>
        public void ResetCounter()
        {
            comboMultCount = 0;
        }
    }
}
