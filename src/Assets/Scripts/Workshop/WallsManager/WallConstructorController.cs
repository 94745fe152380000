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
    }
}
