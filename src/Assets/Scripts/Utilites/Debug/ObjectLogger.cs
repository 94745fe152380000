using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Utilites.Debug
{
    /// <summary>
    /// A log kept on a scene object (an NPC writes what its AI does), to be read in the object's
    /// inspector.
    /// </summary>
    public class ObjectLogger : MonoBehaviour
    {
        public List<string> Log = new List<string>();

        public void AddLog(string log)
        {
            Log.Add(log);
        }

        public int GetLogCount()
        {
            return Log.Count;
        }

        public void ClearLog()
        {
            Log.Clear();
        }
    }
}
