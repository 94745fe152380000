// Stand-in for NGUI's UIScrollView and UIScrollBar: the scroll view tells whether its content is
// taller than what it shows (here the screen: no clip region is authored), so that it can scroll
// up and down; the scroll bar keeps its position, from 0 (top) to 1 (bottom).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    /// <summary>True when the widgets under the scroll view reach over more height than the screen's.</summary>
    public bool shouldMoveVertically
    {
        get
        {
            float top = float.MinValue;
            float bottom = float.MaxValue;
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
            {
                Vector3 centre = transform.InverseTransformPoint(w.transform.position);
                float half = w.height * Mathf.Abs(w.transform.lossyScale.y / transform.lossyScale.y) / 2f;
                top = Mathf.Max(top, centre.y + half);
                bottom = Mathf.Min(bottom, centre.y - half);
            }
            if (top < bottom)
                return false;
            return top - bottom > Screen.height;
        }
    }
}

public class UIScrollBar : MonoBehaviour
{
    [SerializeField] private float _value;

    public float value
    {
        get { return _value; }
        set { _value = Mathf.Clamp01(value); }
    }
}
