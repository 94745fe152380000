/*
 * Runs a cutscene's screenplay as a Behavior Designer tree and builds the child objects the
 * cutscene controllers look for. StartBeh adds a fresh BehaviorTree component bound to the
 * Screenplay asset and starts it. StopBeh disables that tree, so StartBeh must have run first.
 * InitComponent creates whichever top-level children are missing: Scene with two background
 * sprites, Animations, Emmiters, and FocusPoints.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.SpriteManager;
using BehaviorDesigner.Runtime;
using UnityEngine;

namespace Assets.Scripts.Cutscene
{
    public class CutsceneComponent : MonoBehaviour
    {
        public ExternalBehavior Screenplay;
        private BehaviorTree _sceneTree;

        /// <summary>
        /// Each call adds another BehaviorTree component. Automatic start is off while
        /// ExternalBehavior is assigned, and the tree is then started explicitly.
        /// </summary>
        public void StartBeh()
        {
            if (Screenplay == null)
            {
                Debug.LogError("Cutscene "+name+" hasn`t SceneBeh");
                return;
            }

            _sceneTree = gameObject.AddComponent<BehaviorTree>();
            _sceneTree.StartWhenEnabled = false;
            _sceneTree.ExternalBehavior = Screenplay;

            _sceneTree.StartWhenEnabled = true;
            _sceneTree.Start();
        }

        public void StopBeh()
        {
            _sceneTree.StartWhenEnabled = false;
            _sceneTree.ExternalBehavior = Screenplay;
            _sceneTree.PauseWhenDisabled = true;
            _sceneTree.DisableBehavior(false);
        }

        public void InitComponent()
        {
            GameObject scene = gameObject.GetChildByName("Scene");
            // Only the top-level child is checked, so an existing Scene that lacks its background
            // objects is left as it is.
            if (scene == null)
            {
                GameObject main = new GameObject();
                main.name = "Scene";
                gameObject.SetParent(main, true);

                // The back sprite starts inactive and the front one active, and both use blackBg
                // from scDialogBg.
                GameObject back = new GameObject();
                back.name = "_BgBack";
                back.active = false;
                tk2dSprite backSpr = back.AddComponent<tk2dSprite>();
                backSpr.SetSprite("scDialogBg", "blackBg");
                main.SetParent(back, true);

                GameObject front = new GameObject();
                front.name = "_BgFront";
                front.active = true;
                tk2dSprite frontSpr = front.AddComponent<tk2dSprite>();
                frontSpr.SetSprite("scDialogBg", "blackBg");
                main.SetParent(front, true);

                // Shader.Find returns null when the shader is not available, in which case both
                // sprites keep their default material shader.
                Shader shader = Shader.Find("tk2d/BlendVertexColor");
                if (shader != null)
                {
                    back.GetComponent<Renderer>().material.shader = shader;
                    front.GetComponent<Renderer>().material.shader = shader;
                }
            }

            GameObject anims = gameObject.GetChildByName("Animations");
            if (anims == null)
            {
                GameObject animations = new GameObject();
                animations.name = "Animations";
                gameObject.SetParent(animations, true);
            }

            GameObject emmiters = gameObject.GetChildByName("Emmiters");
            if (emmiters == null)
            {
                GameObject emmiter = new GameObject();
                emmiter.name = "Emmiters";
                gameObject.SetParent(emmiter, true);
            }

            GameObject focusPoints = gameObject.GetChildByName("FocusPoints");
            if (focusPoints == null)
            {
                GameObject focus = new GameObject();
                focus.name = "FocusPoints";
                gameObject.SetParent(focus, true);

                // A Start point is created only together with a new FocusPoints.
                // CutsceneZoomController.Init snaps the camera to a point of that name when one
                // exists.
                GameObject start = new GameObject();
                start.name = "Start";
                focus.SetParent(start, true);
                CutsceneZoomPoint sp = start.AddComponent<CutsceneZoomPoint>();
            }
        }
    }
}
