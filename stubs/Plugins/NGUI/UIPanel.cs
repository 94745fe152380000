// Stand-in for NGUI's UIPanel: the area that holds and draws widgets; src only finds panels and
// their objects, and nothing is drawn here, so it keeps no state of its own.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
