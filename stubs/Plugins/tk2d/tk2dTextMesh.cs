// Stand-in for 2D Toolkit's tk2dTextMesh: a text shown in the world. It keeps its text, colour,
// scale and the most characters it may show; nothing is drawn here, so Commit has no mesh to
// rebuild and the text is in effect as soon as it is set.
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] private string _text = string.Empty;
    [SerializeField] private Color _color = Color.white;
    [SerializeField] private int _maxChars = 16;
    [SerializeField] private Vector3 _scale = Vector3.one;

    public string text
    {
        get { return _text; }
        set { _text = value; }
    }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public Vector3 scale
    {
        get { return _scale; }
        set { _scale = value; }
    }

    public int maxChars
    {
        get { return _maxChars; }
        set { _maxChars = value; }
    }

    public void Commit()
    {
    }
}
