/*
 * Boots the cutscene scene. It reads settings from the EnterPointCutscene component on the scene
 * object named "EnterPoint", then initialises the display, frame, input, object and alignment
 * subsystems in sequence. It hides the cursor and finally hands the static
 * EnterPointCutscene.Cutscene to CutsceneController.
 */
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.Core;
using Assets.Scripts.Core.AlignManager;
using Assets.Scripts.Core.DisplayManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.FrameManager;
using UnityEngine;

namespace Assets.Scripts.Cutscene
{
    public static class AppLoaderCutscene
    {
        public static bool Init()
        {
            EnterPointCutscene enterPointCutscene = GameObject.Find("EnterPoint").GetComponent<EnterPointCutscene>();
            // The int casts truncate the screen override components, so 1280.9 becomes 1280.
            DisplayController.Init(enterPointCutscene.Override, (int)enterPointCutscene.ScreenOverride.x, (int)enterPointCutscene.ScreenOverride.y, 1f);
            FrameCreator.Init();
            InputButtonSignController.Instance.Init();
            GOManager.Init();
            AlignerController.Init();
            AlignerController.UpdateEditorScene();
            Cursor.visible = false;
            CutsceneController.Init(EnterPointCutscene.Cutscene);
            return true;
        }
    }
}
