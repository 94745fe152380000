/*
 * Shows three button-prompt signs: interaction, body interaction and item. Start finds three
 * status bar objects by name and loads a separate sign container under each, starting it inactive.
 * Show methods play the sign animation for the current button, set the text and raise a flag; Hide
 * methods only clear the flag. Update copies the flags to each container's active state, so a
 * change appears on the next frame. ShowItemSign and ShowPickBodySign share the item sign, so the
 * last call wins.
 */
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    public class StatusBarController : MonoBehaviour 
    {
        private GameObject statusBarInteraction;
        private GameObject statusBarBodyInteraction;
        private GameObject statusBarItem;

        private GameObject iteractionSignContainer;
        private UObjectSignController iteractionSignController;

        private GameObject iteractionBodySignContainer;
        private UObjectSignController iteractionBodySignController;

        private GameObject itemSignContainer;
        private UObjectSignController itemSignController;

        private bool showIteractionSignContainer = false;
        private bool showIteractionBodySignContainer = false;
        private bool showItemSignContainer = false;

        void Start () 
        {
            // GameObject.Find matches only active objects, so these status bar roots must be
            // active when Start runs.
            statusBarInteraction = GameObject.Find("StatusBarInteraction");
            statusBarBodyInteraction = GameObject.Find("StatusBarBodyInteraction");
            statusBarItem = GameObject.Find("StatusBarItem");

            iteractionSignContainer = GOManager.LoadFromResources("Stuff/UObjSignContainer", statusBarInteraction);
            iteractionSignContainer.SetActive(false);
            iteractionSignController = iteractionSignContainer.GetComponent<UObjectSignController>();
            // Each controller gets its own container, so the three signs animate and change text
            // independently.
            iteractionSignController.Init(iteractionSignContainer);

            iteractionBodySignContainer = GOManager.LoadFromResources("Stuff/UObjSignContainer", statusBarBodyInteraction);
            iteractionBodySignContainer.SetActive(false);
            iteractionBodySignController = iteractionBodySignContainer.GetComponent<UObjectSignController>();
            iteractionBodySignController.Init(iteractionBodySignContainer);

            itemSignContainer = GOManager.LoadFromResources("Stuff/UObjSignContainer", statusBarItem);
            itemSignContainer.SetActive(false);
            itemSignController = itemSignContainer.GetComponent<UObjectSignController>();
            itemSignController.Init(itemSignContainer);
        }

        /// <summary>
        /// The active state is set every frame from the flags, not only when a flag changes.
        /// </summary>
        void Update () 
        {
            if (showIteractionSignContainer)
            {
                iteractionSignContainer.SetActive(true);
            }
            else
            {
                iteractionSignContainer.SetActive(false);
            }

            if (showIteractionBodySignContainer)
            {
                iteractionBodySignContainer.SetActive(true);
            }
            else
            {
                iteractionBodySignContainer.SetActive(false);
            }

            if (showItemSignContainer)
            {
                itemSignContainer.SetActive(true);
            }
            else
            {
                itemSignContainer.SetActive(false);
            }
        }
        
        public void ShowIteractionSign(string text)
        {
            // The animation name is the ToString of the sign value for the current binding.
            iteractionSignController.Play(InputButtonSignController.Instance.GetUseGoButtonSign().ToString());
            iteractionSignController.SetText(text);
            showIteractionSignContainer = true;
        }

        /// <summary>
        /// Reuses the interaction sign with the advance button, which replaces any interaction
        /// prompt already shown.
        /// </summary>
        public void ShowReloadLevelSign(string text)
        {
			iteractionSignController.Play(InputButtonSignController.Instance.GetAdvanceButton().ToString());
            iteractionSignController.SetText(text);
            showIteractionSignContainer = true;
        }

        public void ShowIteractionBodySign(string text)
        {
			iteractionBodySignController.Play(InputButtonSignController.Instance.GetPickButtonSign().ToString());
            iteractionBodySignController.SetText(text);
            showIteractionBodySignContainer = true;
        }

        public void ShowItemSign(string text)
        {
			itemSignController.Play(InputButtonSignController.Instance.GetUseItemButtonSign().ToString());
            itemSignController.SetText(text);
            showItemSignContainer = true;
        }

        public void ShowPickBodySign(string text)
        {
			// Same button and slot as ShowItemSign; only the caller's text differs.
			itemSignController.Play(InputButtonSignController.Instance.GetUseItemButtonSign().ToString());
			itemSignController.SetText(text);
            showItemSignContainer = true;
        }

        public void HideIteractionSign()
        {
            // Only the flag is cleared; the text and animation stay until the next Show call
            // overwrites them.
            showIteractionSignContainer = false;
        }

        public void HideIteractionBodySign()
        {
            showIteractionBodySignContainer = false;
        }
        public void HideItemSign()
        {
            showItemSignContainer = false;
        }
    }
}
