// Stand-in for NGUI's UIButtonColor and UIButton: a button keeps its state (normal, pressed,
// disabled) and, when its object gets OnClick (see UICamera.Notify), runs its onClick
// list, as long as the button and its collider are enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Pressed,
        Disabled,
    }

    [SerializeField] private State _state = State.Normal;

    public State state
    {
        get { return _state; }
        set { _state = value; }
    }
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>A button takes clicks while it is enabled and its collider, if it has one, is too.</summary>
    private bool takesClicks
    {
        get
        {
            if (!enabled)
                return false;
            Collider collider = GetComponent<Collider>();
            return collider == null || collider.enabled;
        }
    }

    private void OnClick()
    {
        if (takesClicks)
            EventDelegate.Execute(onClick);
    }
}
