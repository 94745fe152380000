// Stand-in for NGUI's UICamera: the event system that finds the widget under the pointer
// (hoveredObject) and sends a touched widget's object its events (OnClick...) by SendMessage.
// Nothing is drawn or touched here, so the Player and the tests say which widget the pointer is
// on and send the events with Notify.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>The widget under the pointer, null when the pointer is over none.</summary>
    public static GameObject hoveredObject;

    /// <summary>Sends the event to the components of the object, when the object is active.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
