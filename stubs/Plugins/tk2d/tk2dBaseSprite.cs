// Stand-in for 2D Toolkit's sprites (tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite,
// tk2dClippedSprite, tk2dTiledSprite): a sprite keeps the state the code sets (collection, sprite
// id, colour, scale, flip, sorting order, sliced and tiled dimensions, clip rectangle) and answers
// from it. SetSprite by collection name is called by the code on these types and declared nowhere
// in it, so it is here. Build makes the object's mesh the sprite's box (so that its renderer's
// bounds are the sprite's), as do a new sprite id and scale; nothing is drawn here.
// A sprite whose art is not here is a blank placeholder of no size, or of the size a view gives. A name that the sprite's
// collection lacks (a blank placeholder collection knows no sprites) leaves the sprite as it was,
// as 2D Toolkit does when a sprite is missing.
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
    public enum Anchor
    {
        LowerLeft
    }

    [SerializeField] private tk2dSpriteCollectionData collection;
    [SerializeField] private int _spriteId;
    [SerializeField] private Color _color = Color.white;
    [SerializeField] private Vector3 _scale = Vector3.one;
    [SerializeField] private int _sortingOrder;
    /// <summary>Not 2D Toolkit's: the size of the blank placeholder that stands for the sprite's missing art, which a view may give (a level's backdrop, whose height the level reads); none by default.</summary>
    [SerializeField] private Vector2 _placeholderSize = Vector2.zero;

    public tk2dSpriteCollectionData Collection
    {
        get { return collection; }
        set { collection = value; }
    }

    public int spriteId
    {
        get { return _spriteId; }
        set
        {
            _spriteId = value;
            Build();
        }
    }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public Vector3 scale
    {
        get { return _scale; }
        set
        {
            _scale = value;
            Build();
        }
    }

    /// <summary>A flipped sprite is mirrored by a negative x scale.</summary>
    public bool FlipX
    {
        get { return _scale.x < 0f; }
        set { scale = new Vector3(value ? -Mathf.Abs(_scale.x) : Mathf.Abs(_scale.x), _scale.y, _scale.z); }
    }

    public int SortingOrder
    {
        get { return _sortingOrder; }
        set { _sortingOrder = value; }
    }

    public void SetSprite(int newSpriteId)
    {
        spriteId = newSpriteId;
    }

    public void SetSprite(string spriteName)
    {
        int id = GetSpriteIdByName(spriteName);
        if (id >= 0)
            spriteId = id;
    }

    /// <summary>Shows the sprite of that name from the collection of that name, which Resources loads by its name.</summary>
    public void SetSprite(string collectionName, string spriteName)
    {
        collection = Resources.Load<tk2dSpriteCollectionData>(collectionName);
        SetSprite(spriteName);
    }

    /// <summary>The id of the sprite of that name in the sprite's collection, or -1 when it has none.</summary>
    public int GetSpriteIdByName(string name)
    {
        return collection != null ? collection.GetSpriteIdByName(name) : -1;
    }

    /// <summary>The definition of the sprite shown, or null when the collection has no such sprite.</summary>
    public tk2dSpriteDefinition GetCurrentSpriteDef()
    {
        if (collection == null)
            return null;
        if (_spriteId < 0 || _spriteId >= collection.spriteDefinitions.Length)
            return null;
        return collection.spriteDefinitions[_spriteId];
    }

    /// <summary>The sprite's box in its own space: the definition's box (else the placeholder's) times the sprite's scale.</summary>
    public Bounds GetBounds()
    {
        tk2dSpriteDefinition def = GetCurrentSpriteDef();
        if (def == null)
            return new Bounds(Vector3.zero, new Vector3(Mathf.Abs(_placeholderSize.x * _scale.x), Mathf.Abs(_placeholderSize.y * _scale.y), 0f));
        Vector3 size = Vector3.Scale(def.bounds.size, _scale);
        return new Bounds(Vector3.Scale(def.bounds.center, _scale), new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z)));
    }

    /// <summary>Makes the mesh of the object's MeshFilter the corners of the sprite's box.</summary>
    public void Build()
    {
        Bounds box = GetBounds();
        GetComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { box.min, box.max } };
    }

    public void ForceBuild()
    {
        Build();
    }
}

public class tk2dSprite : tk2dBaseSprite
{
    /// <summary>
    /// A new object with a sprite showing the region of the texture, in a collection of its own
    /// that holds that one sprite; the anchor is the pivot, in pixels from the region's lower left.
    /// </summary>
    public static GameObject CreateFromTexture(Texture texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor)
    {
        tk2dSpriteCollectionData data = tk2dRuntime.SpriteCollectionFromTexture.Create(texture, size, region, anchor);
        var go = new GameObject("Sprite");
        var sprite = go.AddComponent<tk2dSprite>();
        sprite.Collection = data;
        sprite.spriteId = 0;
        return go;
    }
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    [SerializeField] private Vector2 _dimensions = new Vector2(50f, 50f);

    public Vector2 dimensions
    {
        get { return _dimensions; }
        set { _dimensions = value; }
    }
}

public class tk2dTiledSprite : tk2dBaseSprite
{
    [SerializeField] private Vector2 _dimensions = new Vector2(50f, 50f);

    public Vector2 dimensions
    {
        get { return _dimensions; }
        set { _dimensions = value; }
    }
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    [SerializeField] private Rect _clipRect = new Rect(0f, 0f, 1f, 1f);

    /// <summary>The part of the sprite shown, in fractions of its width and height.</summary>
    public Rect ClipRect
    {
        get { return _clipRect; }
        set { _clipRect = value; }
    }
}
