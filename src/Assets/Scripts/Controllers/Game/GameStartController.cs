using Assets.Scripts.Cutscene;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    /// <summary>
    /// Starts levels that open in a way of their own. The Hellsing level opens with the VanKiller
    /// cutscene, after which the menu opens the game on the saved level.
    /// </summary>
    public class GameStartController
    {
        private static readonly GameStartController _instance = new GameStartController();

        public static GameStartController Instance
        {
            get { return _instance; }
        }

        public void StartHelsingLevel()
        {
            EnterPointCutscene.Cutscene = CutsceneController.CutscenesEn.VanKiller;
            AppLoaderMainMenu.appLoaderAction = AppLoaderMainMenu.AppLoaderAction.OpenGame;
            Application.LoadLevel("cutscene");
        }
    }
}
