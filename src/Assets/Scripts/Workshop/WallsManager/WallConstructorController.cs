using UnityEngine;

namespace Assets.Scripts.Workshop.WallsManager
{
    /// <summary>
    /// The wall construct mode's sample: the scroll entry whose wall is built next.
    /// </summary>
    public static class WallConstructorController
    {
        public static ScrollItemBase WallSample { get; private set; }

        public static void SetWallSample(ScrollItemBase sample)
        {
            WallSample = sample;
        }

        /// <summary>A wall of the sample whose lower-left corner is at the point.</summary>
        public static void Build(Vector3 point)
        {
            WallSample.WallComp.WallData.Position = point;
            WallSample.SpawnItem(false);
        }
    }
}
