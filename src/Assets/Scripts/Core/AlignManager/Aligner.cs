/*
 * Moves its GameObject to a point derived from DisplayController bounds. The horizontal and
 * vertical settings pick a minimum, centre or maximum edge, and the offsets are then added, either
 * as given or scaled by the ratio of the current display size to the reference ScreenResolution.
 * It aligns on Start and on every OnEnable, registers with AlignerController, and unregisters on
 * destroy. The z coordinate is always kept.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Core.DisplayManager;

namespace Assets.Scripts.Core.AlignManager
{
    [ExecuteInEditMode]
    public class Aligner : MonoBehaviour
    {
        public enum VerticalPosition
        {
            Top,
            Center,
            Bottom
        }
        public enum HorizontalPosition
        {
            Left,
            Middle,
            Right
        }

        public enum RelativeToScreen
        {
            ToX,
            ToY,
            ToXY,
            False,
        }

        public VerticalPosition Vertical;
        public HorizontalPosition Horizontal;
        public RelativeToScreen Relative = RelativeToScreen.False;
        public int OffsetX;
        public int OffsetY;
        public bool UpdateInEditor;
        /// <summary>
        /// Reference resolution for scaled offsets, read from Screen when the component is created;
        /// the Relative modes divide by it, so a zero component makes the scale infinite.
        /// </summary>
        public Vector2 ScreenResolution = new Vector2(Screen.width, Screen.height);
        public bool UpdateAligner = true;

        void Start()
        {
            UpdatePosition(1.0, 1.0);
            AlignerController.Add(this);
        }

        void OnEnable()
        {
            UpdatePosition(1.0, 1.0);
            // Start and OnEnable both register, but AlignerController.Add removes first, so the
            // aligner is listed once.
            AlignerController.Add(this);
        }

        public void OnDestroy()
        {
            AlignerController.Remove(this);
        }

        public void UpdatePosition(double factorX, double factorY)
        {
            // In edit mode the object moves only when UpdateInEditor is set; in play mode it
            // always moves.
            if (!Application.isPlaying && !UpdateInEditor)
                return;
            
            // Left and Bottom keep the minimums; Middle and Center use the centre, Right uses MaxX
            // and Top uses MaxY, so Y grows upward.
            var toX = DisplayController.MinX;
            var toY = DisplayController.MinY;

            if (Horizontal == HorizontalPosition.Middle)
                toX = DisplayController.CenterX;
            else if (Horizontal == HorizontalPosition.Right)
                toX = DisplayController.MaxX;
            
            if (Vertical == VerticalPosition.Center)
                toY = DisplayController.CenterY;
            else if (Vertical == VerticalPosition.Top)
                toY = DisplayController.MaxY;

            var xDelta = 0;
            var yDelta = 0;
            
            if (Relative == RelativeToScreen.ToX || Relative == RelativeToScreen.ToXY)
                xDelta = (int)(OffsetX - (OffsetX - OffsetX * (DisplayController.Width / ScreenResolution.x)));
            
            if (Relative == RelativeToScreen.ToY || Relative == RelativeToScreen.ToXY)
                yDelta = (int)(OffsetY - (OffsetY - OffsetY * (DisplayController.Height / ScreenResolution.y)));

            // ToX scales only the X offset and adds OffsetY unscaled, ToY does the reverse, ToXY
            // scales both, and False adds both unscaled.
            if (Relative == RelativeToScreen.ToX)
            {
                toX += xDelta;
                toY += OffsetY;
            } 
            else if (Relative == RelativeToScreen.ToY)
            {
                toY += yDelta;
                toX += OffsetX;
            }
            else if (Relative == RelativeToScreen.ToXY)
            {
                toY += yDelta;
                toX += xDelta;
            }
            else if (Relative == RelativeToScreen.False)
            {
                toX += OffsetX;
                toY += OffsetY;
            }

            gameObject.transform.position = new Vector3
            (
                toX, toY, gameObject.transform.position.z
            );
        }
    }
}
