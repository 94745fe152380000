// Stand-in for NGUI's UIInput: a text field that keeps its text (value), shows it in its label
// (the UILabel below it) and runs its onSubmit list when it is submitted.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    [SerializeField] private string _value = string.Empty;

    public List<EventDelegate> onSubmit = new List<EventDelegate>();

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

    public void Submit()
    {
        EventDelegate.Execute(onSubmit);
    }
}
