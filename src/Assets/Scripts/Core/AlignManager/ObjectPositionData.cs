/*
 * Serializable rule that decides whether an object gets override coordinates for the current
 * display size. Override picks whether width or height is tested, Width or Height picks a preset
 * size or the custom value, and Compare picks less than, more than, or equal within DELTA. NewX
 * and NewY are applied only where IsNewX or IsNewY is set, and only when the rule matches.
 * GetTitle builds a label such as "Width = x1280".
 */
using System;
using Assets.Scripts.Core.DisplayManager;
using UnityEngine;

namespace Assets.Scripts.Core.AlignManager
{
    [Serializable]
    public class ObjectPositionData
    {
        /// <summary>
        /// Inactive rules are skipped entirely by ObjectPositionScript.
        /// </summary>
        public bool           IsActive  = true;
        public bool           IsFold    = true;
        /// <summary>
        /// When set, the rule works on the world position, with NewX and NewY offset from the
        /// display minimum, instead of the local position.
        /// </summary>
        public bool           IsGlobal;
        public bool           IsNewX;
        public bool           IsNewY;
        public float          NewX      = 0;
        public float          NewY      = 0;
        public OverrideType   Override;
        /// <summary>
        /// Defaults to Equals, which matches within plus or minus DELTA.
        /// </summary>
        public CompareType    Compare   = CompareType.Equals;

        public WidthType      Width;
        public HeightType     Height;

        public float          CustomWidth  = 0;
        public float          CustomHeight = 0;

        public enum OverrideType
        {
            Width,
            Height
        }

        public enum CompareType
        {
            Less,
            More,
            Equals        
        }

        public enum WidthType
        {
            Custom,
            x480,
            x800,
            x960,
            x1024,
            x1280,
            x1920
        }

        public enum HeightType
        {
            Custom,
            x320,
            x480,
            x600,
            x640,
            x768,
            x800,
            x1536
        }
        
        /// <summary>
        /// Sort key: rules apply in ascending OrderNum, so a later matching rule overwrites the
        /// coordinates set by an earlier one.
        /// </summary>
        public int OrderNum = 0;

        /// <summary>
        /// Tolerance for Equals; a rule for 1280 matches widths from 1275 to 1285 inclusive.
        /// </summary>
        private const int DELTA = 5;

        public ObjectPositionData()
        {
            
        }

        public float GetWidthValue()
        {
            if (Width == WidthType.x480)
                return 480;
            if (Width == WidthType.x800)
                return 800;
            if (Width == WidthType.x960)
                return 960;
            if (Width == WidthType.x1024)
                return 1024;
            if (Width == WidthType.x1280)
                return 1280;
            if (Width == WidthType.x1920)
                return 1920;
            
            // Custom, and any value not listed above, fall through to CustomWidth.
            return CustomWidth;
        }

        public float GetHeightValue()
        {
            if (Height == HeightType.x320)
                return 320;
            if (Height == HeightType.x480)
                return 480;
            if (Height == HeightType.x600)
                return 600;
            if (Height == HeightType.x640)
                return 640;
            if (Height == HeightType.x768)
                return 768;
            if (Height == HeightType.x800)
                return 800;
            if (Height == HeightType.x1536)
                return 1536;

            return CustomHeight;
        }

        /// <summary>
        /// Compare reads from the rule's side: Less is true when the display is smaller than the
        /// preset and More when it is larger, so a 1280 rule with Less matches 1024 but not 1280.
        /// </summary>
        public bool IsEqualsWidth(float value)
        {
            // A height rule never matches on width, so at most one of the two tests can succeed
            // for a rule.
            if (Override != OverrideType.Width)
                return false;

            var w = GetWidthValue();

            if (Compare == CompareType.Less)
                return w > value;
            if (Compare == CompareType.More)
                return w < value;

            return value >= (w-DELTA) && value <= (w+DELTA);
        }

        public bool IsEqualsHeight(float value)
        {
            if (Override != OverrideType.Height)
                return false;

            var h = GetHeightValue();

            if (Compare == CompareType.Less)
                return h > value;
            if (Compare == CompareType.More)
                return h < value;

            return value >= (h - DELTA) && value <= (h + DELTA);
        }

        public string GetTitle()
        {
            string title = Override.ToString();

            if (Compare == CompareType.Equals)
                title += " = ";
            if (Compare == CompareType.Less)
                title += " < ";
            if (Compare == CompareType.More)
                title += " > ";

            // Custom sizes print their number and presets print their enum name, so a custom width
            // of 1000 with More gives "Width > 1000".
            if (Override == OverrideType.Width)
            {
                if (Width == WidthType.Custom)
                    title += CustomWidth;
                else
                    title += Width;
            }
            else
            {
                if (Height == HeightType.Custom)
                    title += CustomHeight;
                else
                    title += Height;
            }

            return title;
        }
    }
}
