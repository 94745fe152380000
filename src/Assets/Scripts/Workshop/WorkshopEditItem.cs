using UnityEngine;

namespace Assets.Scripts.Workshop
{
    /// <summary>
    /// An item placed in the level editor: the clip on the workshop field, its data (of the type of
    /// the scroll entry it came from) and its offset from the point it is dragged by.
    /// </summary>
    public class WorkshopEditItem
    {
        public GameObject Clip;
        public Vector3 OffsetPos;

        private readonly WorkshopEditItemData _data;

        /// <summary>
        /// An item loaded from a saved level, with no scroll entry behind it.
        /// </summary>
        public WorkshopEditItem(GameObject clip) : this(clip, null)
        {
        }

        public WorkshopEditItem(GameObject clip, ScrollItemBase scrollItem)
        {
            Clip = clip;
            _data = new WorkshopEditItemData(clip,
                scrollItem != null ? scrollItem.GetItemType() : ScrollItemBase.ItemTypeE.Unidentified);
        }

        public WorkshopEditItemData GetData()
        {
            return _data;
        }

        public void SetOffsetPos(Vector3 offset)
        {
            OffsetPos = offset;
        }

        /// <summary>
        /// Moves a scene object by the given number of depth steps (0 puts it back at the depth it
        /// has); items that are not scene objects have no depth.
        /// </summary>
        public void ChangeDepth(int delta)
        {
            var uobj = _data.UobjRef;
            if (uobj == null || uobj.GetSpawnerData() == null)
            {
                return;
            }
            uobj.SetZDepthMod(uobj.GetZDepthMod() + delta, uobj.GetSpawnerData().StaticZCoord);
        }

        public void SetSelected(bool state)
        {
            _data.IsSelected = state;
        }
    }
}
