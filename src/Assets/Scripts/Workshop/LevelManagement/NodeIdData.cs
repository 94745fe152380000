namespace Assets.Scripts.Workshop.LevelManagement
{
    /// <summary>
    /// A node name of a saved level and how many nodes of that name were made (XML cannot hold a
    /// dictionary, so the editor's counts are saved as a list of these).
    /// </summary>
    public class NodeIdData
    {
        public string NameTid = string.Empty;
        public int LastVal;
    }
}
