// Stand-in for NGUI's NGUITools: AddChild puts a copy of a prefab under a parent object.
using UnityEngine;

public static class NGUITools
{
    /// <summary>A copy of the prefab as a child of the parent, keeping the prefab's local placement, on the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = Object.Instantiate(prefab);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            go.layer = parent.layer;
        }
        return go;
    }
}
