using System.Collections.Generic;

namespace Assets.Scripts.Workshop
{
    /// <summary>
    /// One entry of the editor's track tab: a track's name and the nodes it walks.
    /// </summary>
    public class ScrollTrackBase
    {
        private readonly string _name;
        private readonly List<WorkshopTrackNodeData> _nodes;

        public ScrollTrackBase(WorkshopTrackData track)
        {
            _name = track.Name;
            _nodes = new List<WorkshopTrackNodeData>(track.NodesList);
        }

        public string GetName()
        {
            return _name;
        }

        public List<WorkshopTrackNodeData> GetNodeDataList()
        {
            return _nodes;
        }
    }
}
