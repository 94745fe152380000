using UnityEngine;

namespace Assets.Scripts.Workshop.FloorManager
{
    /// <summary>
    /// The floor construct mode's sample: the scroll entry whose floor is built next.
    /// </summary>
    public static class FloorConstructController
    {
        public static ScrollItemBase FloorSample { get; private set; }

        public static void SetFloorSample(ScrollItemBase sample)
        {
            FloorSample = sample;
        }

        /// <summary>A floor piece of the sample at the point.</summary>
        public static void Build(Vector3 point)
        {
            foreach (WorkshopEditItem item in FloorSample.SpawnItem(false))
            {
                item.Clip.transform.position = new Vector3(point.x, point.y, item.Clip.transform.position.z);
                item.GetData().UpdateSpawnerData();
            }
        }
    }
}
