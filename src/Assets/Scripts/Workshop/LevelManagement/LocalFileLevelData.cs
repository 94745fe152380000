namespace Assets.Scripts.Workshop.LevelManagement
{
    /// <summary>
    /// What the player's machine keeps about a workshop level: for a level saved here, its folder
    /// (id), title, description and preview; for any level, its published id, the player's vote
    /// (1, -1 or 0) and whether the player completed it.
    /// </summary>
    public class LocalFileLevelData
    {
        public string id = string.Empty;
        public string publishedFileId = "0";
        public string title = string.Empty;
        public string description = string.Empty;
        public string itemPreviewPath = string.Empty;
        public int userVote;
        public bool isCompleted;
    }
}
