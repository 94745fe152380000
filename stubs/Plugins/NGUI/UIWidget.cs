// Stand-in for NGUI's UIWidget, UISprite and UILabel: the widgets keep their state (colour and
// alpha, size, sprite name, text); NGUI draws them, this stand-in draws nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] private Color _color = Color.white;
    [SerializeField] private int _height = 100;

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public float alpha
    {
        get { return _color.a; }
        set { _color.a = Mathf.Clamp01(value); }
    }

    public int height
    {
        get { return _height; }
    }

    /// <summary>Puts the widget on whole pixels: its local position rounded, its scale back to one.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
        Vector3 s = transform.localScale;
        transform.localScale = new Vector3(Mathf.Sign(s.x), Mathf.Sign(s.y), 1f);
    }
}

public class UISprite : UIWidget
{
    [SerializeField] private string _spriteName = string.Empty;

    public string spriteName
    {
        get { return _spriteName; }
        set { _spriteName = value ?? string.Empty; }
    }
}

public class UILabel : UIWidget
{
    [SerializeField] private string _text = string.Empty;

    public string text
    {
        get { return _text; }
        set { _text = value ?? string.Empty; }
    }
}
