namespace Assets.Scripts.GAP
{
    /// <summary>
    /// Steps of the tutorial level as analytics reports them: moving first, then the first kill
    /// (1) and the first trap (2) that TriggerActions reports, then the win.
    /// </summary>
    public static class TutorialsE
    {
        public const int Move = 0;
        public const int Win = 3;
    }
}
