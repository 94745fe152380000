/*
 * Holds one shared list of workshop tracks and serves lookups, edits and id assignment for it
 * through static methods that all work on the single eager instance. Tracks are matched by id or
 * by name and kind (Simple, Node, Dialog), and new tracks get the smallest free positive id. The
 * list is tied to NPC spawner items taken from WorkshopController, whose track id lists are
 * scanned to count references, to clear a removed id or to prune Node and Dialog tracks that no
 * spawner uses. GetTrackList hands out the live list, so its contents change with every later call
 * here.
 */
using Assets.Scripts.Workshop;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Controllers.Game
{
    public class TrackController
    {
        /// <summary>
        /// Character limit used by CutDialogToName when it turns dialog text into a track name.
        /// </summary>
        private const int MAX_LENGTH_DIALOG_NAME = 11;
        private List<WorkshopTrackData> _trackList = new List<WorkshopTrackData>();

        /// <summary>
        /// Created with the class, so the list exists before any static method runs.
        /// </summary>
        private static readonly TrackController _instance = new TrackController();
        public static TrackController Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Replaces contents in place rather than swapping the list, so a list reference taken
        /// earlier from GetTrackList sees the new tracks.
        /// </summary>
        public static void SetTrackList(List<WorkshopTrackData> trackList)
        {
            _instance._trackList.Clear();
            _instance._trackList.AddRange(trackList);
        }

        public static void ClearAllSimpleTracks()
        {
            _instance._trackList.RemoveAll(e => e.TypeTrack == WorkshopTrackData.TypeTrackE.Simple);
        }

        /// <summary>
        /// Returns the stored list itself, not a copy; edits by the caller change the controller's
        /// data.
        /// </summary>
        public static List<WorkshopTrackData> GetTrackList()
        {
            return _instance._trackList;
        }

        /// <summary>
        /// Overwrites whatever id the track already carried, then stores the same object.
        /// </summary>
        public static int AddNewTrack(WorkshopTrackData track)
        {
            track.Id = GetTrackNextId();
            _instance._trackList.Add(track);
            return track.Id;
        }

        /// <summary>
        /// Counts up from 1 until an id is free, so gaps left by removals are reused; with ids {1,
        /// 2, 4} it tries 1 and 2, finds 3 unused and returns 3.
        /// </summary>
        private static int GetTrackNextId()
        {
            int id = 0;
            bool exist = true;

            while (exist)
            {
                id += 1;
                exist = _instance._trackList.Exists(e => e.Id == id);
            }                

            return id;
        }

        /// <summary>
        /// Gives -1 when no Node has that name; with duplicate names the first match in list order
        /// wins.
        /// </summary>
        public static int GetNodeId(string name)
        {
            WorkshopTrackData track = _instance._trackList.Find(e => e.Name == name && e.TypeTrack == WorkshopTrackData.TypeTrackE.Node);
            return (track != null) ? track.Id : -1;
        }

        public static bool CheckExistNode(string name)
        {
            return _instance._trackList.Exists(e => e.Name == name && e.TypeTrack == WorkshopTrackData.TypeTrackE.Node);                
        }

        /// <summary>
        /// Has no null check, so the id must be in the list.
        /// </summary>
        public static string GetTrackName(int id)
        {
            return _instance._trackList.Find(e => e.Id == id).Name;
        }

        public static WorkshopTrackData GetTrack(int id)
        {
            return _instance._trackList.Find(e => e.Id == id);
        }

        /// <summary>
        /// Copies the given data into the stored object, so existing references to it stay valid;
        /// the id must exist.
        /// </summary>
        public static void UpdateTrack(WorkshopTrackData track, int id)
        {
            WorkshopTrackData foundTrack = _instance._trackList.Find(e => e.Id == id);
            foundTrack.Copy(track);
        }

        /// <summary>
        /// Only the name and node list are filled; no id is set until the result goes through
        /// AddNewTrack.
        /// </summary>
        public static WorkshopTrackData ConvertToWorkshopTrackData(ScrollTrackBase trackBase)
        {
            WorkshopTrackData track = new WorkshopTrackData();

            track.Name = trackBase.GetName();
            track.SetNodesList(trackBase.GetNodeDataList());
            return track;
        }

        /// <summary>
        /// Unknown ids yield an empty string instead of null.
        /// </summary>
        public static string GetDialogFromId(int id)
        {
            WorkshopTrackData track = _instance._trackList.Find(e => e.Id == id);

            if (track != null)
            {
                return track.Dialog;
            }

            return string.Empty;
        }

        /// <summary>
        /// Like GetTrackName, this expects the id to be present.
        /// </summary>
        public static WorkshopTrackData.TypeSoundE GetTypeSound(int id)
        {
            return _instance._trackList.Find(e => e.Id == id).TypeSound;
        }

        /// <summary>
        /// Keeps the first 11 characters: a 20-character dialog is cut to 11, a 10-character one is
        /// returned unchanged, and an exactly 11-character one passes through Remove with a count
        /// of 0.
        /// </summary>
        public static string CutDialogToName(string dialog)
        {
            string newName = string.Empty;

            if (dialog.Length < MAX_LENGTH_DIALOG_NAME)
            {
                newName = dialog;
            }
            else
            {
                newName = dialog.Remove(MAX_LENGTH_DIALOG_NAME, dialog.Length - MAX_LENGTH_DIALOG_NAME);
            }

            return newName;
        }

        public static void SetDialogFromId(int id, string newName, string dialog)
        {
            WorkshopTrackData track = _instance._trackList.Find(e => e.Id == id);

            if (track != null)
            {
                track.Name = newName;
                track.Dialog = dialog;
            }
        }

        public static void SetSoundType(int id, WorkshopTrackData.TypeSoundE typeSound)
        {
            WorkshopTrackData track = _instance._trackList.Find(e => e.Id == id);

            if (track != null)
            {
                track.TypeSound = typeSound;
            }
        }

        public static bool IsDialog(int id)
        {
            WorkshopTrackData track = _instance._trackList.Find(e => e.Id == id);

            if (track != null && track.TypeTrack == WorkshopTrackData.TypeTrackE.Dialog)
            {
                return true;
            }

            return false;
        }

        public static bool IsNode(int id)
        {
            WorkshopTrackData track = _instance._trackList.Find(e => e.Id == id);

            if (track != null && track.TypeTrack == WorkshopTrackData.TypeTrackE.Node)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Counts every occurrence across all spawners, repeats within one spawner included, and is
        /// true only when the total is strictly above maxCount; an id listed by two spawners with
        /// maxCount 1 gives 2 &gt; 1, so true.
        /// </summary>
        public static bool CheckExistIDToNpcSpawners(int id, int maxCount)
        {
            int count = 0;
            List<WorkshopEditItem> spawnerNpcList = WorkshopController.GetItemsList()
                                                            .Where(e => e.GetData().ItemType == ScrollItemBase.ItemTypeE.NpcSpawnerItem)
                                                            .ToList();

            foreach (WorkshopEditItem editItemSpawner in spawnerNpcList)
            {
                foreach (int trackId in editItemSpawner.GetData().NpcSpawnerRef.TrackIdList)
                {
                    if (id == trackId)
                    {
                        count += 1;
                    }
                }                
            }

            if (count > maxCount)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Negative ids, such as the -1 from GetNodeId, are ignored.
        /// </summary>
        public static void RemoveTrackWithIdFromNpcSpawner(int id)
        {
            if (id < 0)
            {
                return;
            }

            List<WorkshopEditItem> spawnerNpcList = WorkshopController.GetItemsList()
                                                            .Where(e => e.GetData().ItemType == ScrollItemBase.ItemTypeE.NpcSpawnerItem)
                                                            .ToList();

            foreach (WorkshopEditItem editItemSpawner in spawnerNpcList)
            {
                editItemSpawner.GetData().NpcSpawnerRef.RemoveTrackId(id);
            }
        }

        /// <summary>
        /// Drops Node and Dialog tracks that no NPC spawner refers to; Simple tracks are always
        /// kept.
        /// </summary>
        public static void RemoveTrackWithNullRef()
        {
            List<WorkshopEditItem> spawnerNpcList = WorkshopController.GetItemsList()
                                                            .Where(e => e.GetData().ItemType == ScrollItemBase.ItemTypeE.NpcSpawnerItem)
                                                            .ToList();


            for (int i = 0; i < _instance._trackList.Count; i++)
            {
                if (_instance._trackList[i].TypeTrack == WorkshopTrackData.TypeTrackE.Node ||
                    _instance._trackList[i].TypeTrack == WorkshopTrackData.TypeTrackE.Dialog)
                {
                    int count = 0;

                    foreach (WorkshopEditItem editItemSpawner in spawnerNpcList)
                    {
                        if (editItemSpawner.GetData().NpcSpawnerRef.IsExistsTrackId(_instance._trackList[i].Id))
                        {
                            count += 1;
                        }
                    }

                    if (count <= 0)
                    {
                        // The id is captured before removal so the lambda does not read a shifted
                        // element, and RemoveAll also takes any other entries sharing that id.
                        int removeId = _instance._trackList[i].Id;
                        _instance._trackList.RemoveAll(e => e.Id == removeId);
                        // Steps back so the element that moved into slot i is checked on the next
                        // pass.
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Spawner references to this id are left as they are; RemoveTrackWithIdFromNpcSpawner is
        /// what clears those.
        /// </summary>
        public static void RemoveTrackWithId(int id)
        {
            _instance._trackList.RemoveAll(e => e.Id == id);
        }
    }
}
