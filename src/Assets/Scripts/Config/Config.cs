namespace Assets.Scripts.Config
{
    /// <summary>
    /// Build switches of the game.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// When set, every distinct engine log message is sent to the game's error service
        /// (App.Errors.Error); off, logs stay on the device.
        /// </summary>
        public static bool IsLogError = false;
    }
}
