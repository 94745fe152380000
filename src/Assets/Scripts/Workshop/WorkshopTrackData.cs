using System.Collections.Generic;

namespace Assets.Scripts.Workshop
{
    /// <summary>
    /// One track of the level editor, as saved in a workshop level: what an NPC does when it comes
    /// to this step of its track list (walk to a node, walk a list of nodes, speak, turn, wait).
    /// </summary>
    public class WorkshopTrackData
    {
        public enum TypeTrackE
        {
            /// <summary>A path of the editor's track list.</summary>
            Simple,
            /// <summary>Walk to the node named by Name.</summary>
            Node,
            /// <summary>Walk the nodes of NodesList one after another.</summary>
            Nodes,
            /// <summary>Say Dialog.</summary>
            Dialog,
            FlipLeft,
            FlipRight,
            Pause1,
            Pause5,
            Pause10
        }

        public enum TypeSoundE
        {
            Normal,
            /// <summary>The dialog is said without the voice sound.</summary>
            Stilly
        }

        public int Id;
        public string Name = string.Empty;
        public TypeTrackE TypeTrack = TypeTrackE.Simple;
        public TypeSoundE TypeSound = TypeSoundE.Normal;
        public string Dialog = string.Empty;
        public List<WorkshopTrackNodeData> NodesList = new List<WorkshopTrackNodeData>();

        public void SetNodesList(List<WorkshopTrackNodeData> nodesList)
        {
            NodesList = new List<WorkshopTrackNodeData>(nodesList);
        }

        /// <summary>
        /// Takes every value of the other track, its id included.
        /// </summary>
        public void Copy(WorkshopTrackData track)
        {
            Id = track.Id;
            Name = track.Name;
            TypeTrack = track.TypeTrack;
            TypeSound = track.TypeSound;
            Dialog = track.Dialog;
            SetNodesList(track.NodesList);
        }
    }
}
