/*
 * Starts web image requests by attaching WebLoadRequest components to objects in the scene. Init
 * finds the "EnterPoint" object, creates a child named "WebImageLoader" under it and puts one
 * WebLoadRequest on that child. Load does not depend on Init: it reuses or creates a child named
 * "ImageLoader" under the given parent, adds a new WebLoadRequest to it and hands it the path and
 * the completion callback.
 */
using System;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace App.Core.ImageManager {
    public class WebImageLoader {
        private static readonly WebImageLoader instance = new WebImageLoader();

        private string _parentName = "EnterPoint";
        private string _objectName = "WebImageLoader";

        private bool _isInit = false;
        private GameObject _object;
        private GameObject _parent;
        private WebLoadRequest _request;

        WebImageLoader() {
        }

        public static WebImageLoader Instance {
            get {
                return WebImageLoader.instance;
            }
        }

        public static void Init() {
            Instance._parent = GameObject.Find(Instance._parentName);
            Instance._object = new GameObject(Instance._objectName);
            // If "EnterPoint" is not found, SetParent returns early and the new object stays at
            // the scene root.
            GOManager.SetParent(Instance._parent, Instance._object);

            if (Instance._object != null) {
                Instance._request = Instance._object.AddComponent<WebLoadRequest>();
                Instance._isInit = true;
            }
        }

        public static void Load(GameObject parent, string path, Action OnComplete = null) {
            if (parent == null || path == string.Empty) {
                return;
            }

            GameObject obj = null;

            var imageContainer = GOManager.GetChildByName(parent, "ImageLoader");
            if (imageContainer == null) {
                // The new container is created at the scene root and only becomes a child of
                // parent in the SetParent call below.
                obj = new GameObject();
                obj.name = "ImageLoader";
            } else {
                obj = imageContainer;
            }

            // Each call adds another component, so repeated loads into the same container leave
            // several requests on one object.
            WebLoadRequest request = obj.AddComponent<WebLoadRequest>();
            // SetParent moves the container to the parent's local origin.
            GOManager.SetParent(parent, obj);
            // Reparenting keeps the world scale by changing the local scale, so it is reset to 1
            // here to make the container inherit the parent's scale.
            obj.transform.localScale = new Vector3(1, 1, 1);
            request.Load(path);
            request.SetOnCompleteAction(OnComplete);
        }
    }
}
