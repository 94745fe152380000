using Steamworks;

namespace Assets.Scripts.Workshop
{
    /// <summary>
    /// The level open in the editor as the workshop knows it: its published id (0 while it is not
    /// published), title, description, and its folder under the workshop files (empty and isNew
    /// until it is first saved).
    /// </summary>
    public class WorkshopUGCData
    {
        public PublishedFileId_t publishedFileId = new PublishedFileId_t(0);
        public string title = "Empty";
        public string description = "Description";
        public bool isNew = true;
        public string path = string.Empty;
    }
}
