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
    }
}
