// Stand-in for NGUI's UICamera: the event system that sends a touched widget's object its events
// (OnClick...) by SendMessage. Nothing is drawn or touched here, so the Player and the
// tests send them with Notify.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>Sends the event to the components of the object, when the object is active.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
