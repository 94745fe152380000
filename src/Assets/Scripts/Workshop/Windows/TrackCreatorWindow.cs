using System.Collections.Generic;
using Assets.Scripts.Controllers.Game;

namespace Assets.Scripts.Workshop.Windows
{
    /// <summary>
    /// The editor's track window: its tab lists the level's tracks, one ScrollTrackBase each.
    /// </summary>
    public class TrackCreatorWindow : WindowBase
    {
        private readonly List<ScrollTrackBase> _tracks = new List<ScrollTrackBase>();

        /// <summary>Fills the tab anew from the tracks that the TrackController holds.</summary>
        public void LoadTracks()
        {
            _tracks.Clear();
            foreach (WorkshopTrackData track in TrackController.GetTrackList())
            {
                _tracks.Add(new ScrollTrackBase(track));
            }
        }
    }
}
