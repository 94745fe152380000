// Stand-in for NGUI's UIGrid: lays its children out one under the other, cellHeight apart (as the
// game's lists are; cellWidth is only read by the game), when it starts, when a child is added
// with sorting and on the frame after repositionNow is set.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow;

    /// <summary>The grid's children, in their order under it.</summary>
    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
            list.Add(transform.GetChild(i));
        return list;
    }

    /// <summary>Puts the object under the grid; with sort, the grid lays its children out again at once.</summary>
    public void AddChild(Transform trans, bool sort)
    {
        trans.SetParent(transform, false);
        if (sort)
            Reposition();
    }

    private void Start()
    {
        Reposition();
    }

    private void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    private void Reposition()
    {
        List<Transform> children = GetChildList();
        for (int i = 0; i < children.Count; i++)
        {
            Vector3 p = children[i].localPosition;
            children[i].localPosition = new Vector3(0f, -i * cellHeight, p.z);
        }
    }
}
