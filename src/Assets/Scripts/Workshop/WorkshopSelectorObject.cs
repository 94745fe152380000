using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Workshop
{
    /// <summary>
    /// On the "Item" object of an editor scroll entry: the bookmark groups that the entry is
    /// listed under.
    /// </summary>
    public class WorkshopSelectorObject : MonoBehaviour
    {
        public enum TypeGroupE
        {
            Items,
        }

        public List<TypeGroupE> listGroup = new List<TypeGroupE>();
    }
}
