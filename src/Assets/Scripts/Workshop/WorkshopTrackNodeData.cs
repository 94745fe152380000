namespace Assets.Scripts.Workshop
{
    /// <summary>
    /// One node of a Nodes track: the label of the target node that the NPC walks to.
    /// </summary>
    public class WorkshopTrackNodeData
    {
        public string Name = string.Empty;
    }
}
