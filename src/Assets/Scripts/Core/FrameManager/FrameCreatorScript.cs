/*
 * Forwards Unity's Update, FixedUpdate and LateUpdate messages to FrameCreator, which runs the
 * matching callback list once per message.
 */
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Core.FrameManager {
    public class FrameCreatorScript : MonoBehaviour {
        void Update() {
            FrameCreator.InvokeNormal();
        }

        void FixedUpdate() {
            FrameCreator.InvokeFixed();
        }

        void LateUpdate() {
            FrameCreator.InvokeLateUpdate();
        }
    }
}
