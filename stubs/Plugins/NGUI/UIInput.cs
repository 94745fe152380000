// Stand-in for NGUI's UIInput: a text field that keeps its text (value) and shows it in its label
// (the UILabel below it).
using UnityEngine;

public class UIInput : MonoBehaviour
{
    [SerializeField] private string _value = string.Empty;

    public string value
    {
        get { return _value; }
        set
        {
            _value = value ?? string.Empty;
            UILabel label = GetComponentInChildren<UILabel>(true);
            if (label != null)
                label.text = _value;
        }
    }
}
