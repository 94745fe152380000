using System.Collections.Generic;
using Assets.Scripts.Workshop.FloorManager;
using Assets.Scripts.Workshop.WallsManager;
using UnityEngine;

namespace Assets.Scripts.Workshop
{
    /// <summary>
    /// The level editor's input: items just spawned from the scroll list follow the mouse until a
    /// click puts them down; in wall or floor construct mode a click builds the mode's sample there;
    /// the mouse's input on or off as SetInputAccess says (the save / publish window gives it back
    /// when it has saved or published; its keyboard part is not kept); a frame skipped after a click that something else has
    /// handled.
    /// </summary>
    public class WorkshopInputController : MonoBehaviour
    {
        public enum ConstructModeE
        {
            None,
            Wall,
            Floor
        }

        private static readonly List<WorkshopEditItem> _dragItems = new List<WorkshopEditItem>();
        private static bool _mouseAccess = true;
        private static bool _skipUpdateFrame;

        public static ConstructModeE ConstructMode { get; private set; }

        /// <summary>
        /// Starts an editor scene: nothing dragged, no construct mode, input on.
        /// </summary>
        public static void Init()
        {
            _dragItems.Clear();
            ConstructMode = ConstructModeE.None;
            SetInputAccess(true, true);
            _skipUpdateFrame = false;
        }

        /// <summary>
        /// The items follow the mouse, each at its offset, until the next click; construct mode ends.
        /// </summary>
        public static void DragNewObject(List<WorkshopEditItem> items)
        {
            ConstructMode = ConstructModeE.None;
            _dragItems.Clear();
            _dragItems.AddRange(items);
        }

        /// <summary>
        /// Items still following the mouse, never put down, are taken off the field.
        /// </summary>
        public static void DeleteItemDragCopy()
        {
            foreach (var item in _dragItems)
            {
                WorkshopController.RemoveEditItem(item);
                Destroy(item.Clip);
            }
            _dragItems.Clear();
        }

        public static void EnterWallConstructMode(bool state)
        {
            ConstructMode = state ? ConstructModeE.Wall : ConstructModeE.None;
        }

        public static void EnterFloorConstructMode(bool state)
        {
            ConstructMode = state ? ConstructModeE.Floor : ConstructModeE.None;
        }

        public static void SetInputAccess(bool mouse, bool keyboard)
        {
            _mouseAccess = mouse;
        }

        public static void SkipUpdateFrame()
        {
            _skipUpdateFrame = true;
        }

        private void Update()
        {
            if (_skipUpdateFrame)
            {
                _skipUpdateFrame = false;
                return;
            }
            // The pointer on a widget of the interface is off the field.
            if (!_mouseAccess || UICamera.hoveredObject != null)
            {
                return;
            }
            Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (_dragItems.Count == 0)
            {
                if (Input.GetMouseButtonDown(0) && ConstructMode == ConstructModeE.Wall)
                {
                    WallConstructorController.Build(mouse);
                }
                else if (Input.GetMouseButtonDown(0) && ConstructMode == ConstructModeE.Floor)
                {
                    FloorConstructController.Build(mouse);
                }
                return;
            }
            foreach (var item in _dragItems)
            {
                Vector3 position = item.Clip.transform.position;
                item.Clip.transform.position = new Vector3(mouse.x + item.OffsetPos.x, mouse.y + item.OffsetPos.y, position.z);
            }
            if (Input.GetMouseButtonDown(0))
            {
                foreach (var item in _dragItems)
                {
                    item.GetData().IsNewlyCreated = false;
                    item.GetData().UpdateSpawnerData();
                }
                _dragItems.Clear();
            }
        }
    }
}
