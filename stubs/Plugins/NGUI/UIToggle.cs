// Stand-in for NGUI's UIToggle: a check box that keeps its value, flips it when its object gets
// OnClick (see UICamera.Notify) and runs its onChange list whenever the value changes.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    [SerializeField] private bool _value;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    public bool value
    {
        get { return _value; }
        set
        {
            if (_value == value)
                return;
            _value = value;
            EventDelegate.Execute(onChange);
        }
    }

    private void OnClick()
    {
        Collider collider = GetComponent<Collider>();
        if (enabled && (collider == null || collider.enabled))
            value = !value;
    }
}
