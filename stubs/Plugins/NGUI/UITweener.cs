// Stand-in for NGUI's UITweener, TweenPosition and TweenRotation: while enabled, a tweener moves
// its value from `from` to `to` over `duration` seconds of real time, frame by frame, forward or in
// reverse; played once it stops at the end and runs onFinished, looped it starts over.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
    }

    public Style style = Style.Once;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    /// <summary>How far along the tween is, 0 at `from` and 1 at `to`.</summary>
    [SerializeField] private float _factor;
    /// <summary>1 playing forward, -1 in reverse.</summary>
    [SerializeField] private float _direction = 1f;

    public void PlayForward()
    {
        Play(1f);
    }

    public void PlayReverse()
    {
        Play(-1f);
    }

    /// <summary>Back to the start of the way it plays: `from` forward, `to` in reverse.</summary>
    public void ResetToBeginning()
    {
        _factor = _direction > 0f ? 0f : 1f;
        Sample(_factor);
    }

    private void Play(float direction)
    {
        _direction = direction;
        enabled = true;
    }

    private void Update()
    {
        float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
        _factor += step * _direction;

        if (style == Style.Loop)
        {
            if (_factor > 1f)
                _factor -= Mathf.Floor(_factor);
            else if (_factor < 0f)
                _factor += Mathf.Ceil(-_factor);
        }

        if (style == Style.Once && (_direction > 0f ? _factor >= 1f : _factor <= 0f))
        {
            _factor = Mathf.Clamp01(_factor);
            Sample(_factor);
            enabled = false;
            EventDelegate.Execute(onFinished);
            return;
        }
        Sample(_factor);
    }

    private void Sample(float factor)
    {
        OnUpdate(Mathf.Clamp01(factor));
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = from + (to - from) * factor;
    }
}

public class TweenRotation : UITweener
{
    /// <summary>Euler angles, in degrees; 0 to 360 about z is one whole turn.</summary>
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localRotation = Quaternion.Euler(from + (to - from) * factor);
    }
}
