/*
 * Singleton registry of Aligner components, together with a cached display size. Init caches
 * DisplayController's width and height. UpdateEditorScene realigns every active Aligner found in
 * the scene, whether or not it is registered. UpdatePosition compares Screen's size with the cache
 * and, on a change, recaches it and realigns every registered aligner with the width and height
 * ratios.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Core.DisplayManager;

namespace Assets.Scripts.Core.AlignManager
{
    public class AlignerController    
    {
        /// <summary>
        /// Created by the static initializer; the private constructor keeps it the only instance.
        /// </summary>
        private static readonly AlignerController _instance = new AlignerController();
        public static AlignerController Instance { get { return _instance; } }

        private List<Aligner> _list = new List<Aligner>();
        private int _screenWidth;
        private int _screenHeight;
        private bool _overrideAligner;

        private AlignerController()
        {
        }

        public static void Init()
        {
            Instance.UpdateScreenSize();
        }

        public static void UpdateEditorScene()
        {
            // Scans every scene GameObject on each call; aligners on objects inactive in the
            // hierarchy are skipped.
            var gameObjects = UnityEngine.Object.FindSceneObjectsOfType(typeof(GameObject));
            foreach (var t in gameObjects)
            {
                var entity = ((GameObject)t).GetComponent<Aligner>();
                if(entity != null && entity.gameObject.activeInHierarchy)
                    entity.UpdatePosition(0d, 0d);
            }
        }

        public static void Add(Aligner aligner)
        {
            // Removing first keeps one entry per aligner, however many times Add is called for it.
            Remove(aligner);
            Instance._list.Add(aligner);
        }
        public static void Remove(Aligner aligner)
        {
            Instance._list.Remove(aligner);
        }

        private void UpdateScreenSize()
        {
            _screenWidth = DisplayController.Width;
            _screenHeight = DisplayController.Height;
        }

        private void UpdatePosition()
        {
            // A change in either width or height triggers realignment.
            if (Screen.width != _screenWidth || Screen.height != _screenHeight)
            {
                // Ratios are taken against the old cached size before UpdateScreenSize overwrites
                // it; for example, going from 1280 to 1920 wide gives factorX 1.5, and a cached
                // size still 0 gives infinity.
                var factorX = (double)DisplayController.Width / _screenWidth;
                var factorY = (double)DisplayController.Height / _screenHeight;
                UpdateScreenSize();
                _list.ForEach(delegate(Aligner al) { al.UpdatePosition(factorX, factorY); });
            }
        }
    }
}
