/*
 * Entry script for the cutscene scene. On Awake it restores normal time speed, turns NPC logging
 * off outside the editor, and starts AppLoaderCutscene.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using UnityEngine;
using App.Server;
using App.View;
using App.Errors;
using Assets.Scripts.Core;
using Random = System.Random;
using Assets.Scripts.Config;

namespace Assets.Scripts.Cutscene
{
    public class EnterPointCutscene : MonoBehaviour
    {
        #region Fields and constants
        /// <summary>
        /// Static, so a value set by other code is still there when this scene loads. Intro is the
        /// default.
        /// </summary>
        public static CutsceneController.CutscenesEn Cutscene = CutsceneController.CutscenesEn.Intro;
        public static bool LogNpc = true;
        
        /// <summary>
        /// Neither field is read in this class.
        /// </summary>
        public Vector2 ScreenOverride = new Vector2(640, 480);
        public bool Override = true;
        #endregion

        void Awake()
        {
            // Resets the global time scale to 1 before anything loads.
            Time.timeScale = 1;
            if (!Application.isEditor)
                LogNpc = false;
            AppLoaderCutscene.Init();
        }

    }
}
