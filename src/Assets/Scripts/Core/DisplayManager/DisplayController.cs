/*
 * Static screen metrics for the UI: Init reads the real screen size, or a width and height passed
 * in, and from it sets a display class and a usable rectangle. The display class picks the scale
 * factors used by Mult and FloatMult and the size limits from GetMaxWidth and GetMaxHeight.
 * SetOverride must be called before Init for its class to take effect. Until Init has run, every
 * bound except Width and Height reads zero.
 */
using UnityEngine;

namespace Assets.Scripts.Core.DisplayManager
{
    public static class DisplayController
    {
        /// <summary>
        /// Defaults to true with FullHd, so Init reports FullHd whatever the width, unless
        /// SetOverride(false, ...) was called first.
        /// </summary>
        private static bool _overrideDisplay = true;
        public static DisplayType CurrentDisplayType = DisplayType.Normal;
        private static DisplayType _overrideDisplayType = DisplayType.FullHd;
        private static int _maxNativeWidth = 1280, _maxNativeHeight = 800;
        private static int _currentWidth = 0, _currentHeight = 0;
        public static void SetOverride(bool overrideDisplay, DisplayType currentDisplayType)
        {
            _overrideDisplay = overrideDisplay;
            _overrideDisplayType = currentDisplayType;
        }
        public static void Init(bool overrideDisplay = false, int width = 2048, int height = 1536, float zoom = 1)
        {
            if (overrideDisplay)
            {
                _currentWidth = width;
                _currentHeight = height;
                // The override path needs Camera.main to carry a tk2dCamera component.
                tk2dCamera cam = Camera.main.GetComponent<tk2dCamera>();
                cam.ZoomFactor = zoom;
            }
            else
            {
                _currentHeight = Screen.height;
                _currentWidth = Screen.width;
            }

            _isRetina = _currentWidth > 1600;

            CurrentDisplayType = DisplayType.Normal;
            // Both bounds are exclusive: 1920 gives FullHd and 2048 gives Retina, while exactly
            // 1500 or 2000 stays Normal.
            if (_currentWidth > 1500 && _currentWidth < 2000)
            {
                CurrentDisplayType = DisplayType.FullHd;
            }
            else if (_currentWidth > 2000)
            {
                CurrentDisplayType = DisplayType.Retina;
            }

            if (_overrideDisplay)
            {
                CurrentDisplayType = _overrideDisplayType;
            }

            int nw = 0;
            int nh = 0;
            if (NeedVerticalLines())
            {
                // This uses Screen.width even when an override width was passed. For a 1366 wide
                // screen the margin is ceil(86 / 2) = 43.
                nw = Mathf.CeilToInt((Screen.width - 1280) / 2f);
            }

            _minX = 0 + nw;
            _minY = 0;
            // With the 43 margin on a 1366 screen, the rectangle runs from 43 to 1323 and Width
            // becomes 1280.
            _maxX = _currentWidth - _minX;
            _maxY = _currentHeight - _minY;
            _centerX = _currentWidth / 2;
            _centerY = _currentHeight / 2;

            _isOverride = _minX != 0 || _minY != 0;
            _width = _maxX - _minX;
            _height = _maxY - _minY;
            // The value computed two lines up is overwritten here, so IsOverride reads false after
            // Init.
            _isOverride = false;
        }

        public static float ValueToScreen(float value, int origScreen, int currScreen)
        {
            float goValue = 0;
            if (currScreen == 0)
                return goValue;

            // Rescales by the ratio of the two sizes: 100 with origScreen 1280 and currScreen 2560
            // gives 50. A currScreen of zero returns 0 instead of dividing.
            goValue = value * ((float)origScreen / (float)currScreen);
            return goValue;
        }

        private static int _minX = 0, _minY = 0, _maxX = 0, _maxY = 0, _centerX = 0, _centerY = 0;

        public static int MinX
        {
            get { return _minX; }
        }

        public static int MinY
        {
            get { return _minY; }
        }

        public static int MaxX
        {
            get { return _maxX; }
        }

        public static int MaxY
        {
            get { return _maxY; }
        }

        public static int CenterX
        {
            get { return _centerX; }
        }

        public static int CenterY
        {
            get { return _centerY; }
        }

        private static int _width = Screen.width, _height = Screen.height;

        private static bool _isOverride = false;

        public static bool IsOverride
        {
            get { return _isOverride; }
        }

        public static int Width
        {
            get { return _width; }
        }

        public static int Height
        {
            get { return _height; }
        }

        public enum DisplayType
        {
            Normal,
            FullHd,
            Retina
        }

        /// <summary>
        /// Rounds up after scaling, so 11 becomes ceil(16.5) = 17 on FullHd and 22 on Retina.
        /// </summary>
        public static int Mult(float value)
        {
            if (CurrentDisplayType == DisplayType.FullHd)
            {
                return Mathf.CeilToInt(value * 1.5f);
            }
            else if (CurrentDisplayType == DisplayType.Retina)
            {
                return Mathf.CeilToInt(value * 2f);
            }
            return Mathf.CeilToInt(value);
        }

        public static float FloatMult(float value)
        {
            if (CurrentDisplayType == DisplayType.FullHd)
            {
                return (value * 1.5f);
            }
            else if (CurrentDisplayType == DisplayType.Retina)
            {
                return (value * 2f);
            }
            return value;
        }

        /// <summary>
        /// These limits are the 1280 by 800 base times the same 1.5 and 2 factors used by Mult.
        /// </summary>
        public static int GetMaxWidth()
        {
            if (CurrentDisplayType == DisplayType.FullHd)
            {
                return 1920;
            }
            else if (CurrentDisplayType == DisplayType.Retina)
            {
                return 2560;
            }
            return 1280;
        }

        public static int GetMaxHeight()
        {
            if (CurrentDisplayType == DisplayType.FullHd)
            {
                return 1200;
            }
            else if (CurrentDisplayType == DisplayType.Retina)
            {
                return 1600;
            }
            return 800;
        }

        private static bool _isRetina = false;

        public static bool NeedVerticalLines()
        {
            // Reads the real Screen.width, not the width passed to Init, and is true only for the
            // Normal class.
            return (CurrentDisplayType == DisplayType.Normal) && (Screen.width > 1280);
        }
    }
}
