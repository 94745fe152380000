// Stand-in for 2D Toolkit's sprite collections (tk2dSpriteCollectionData, tk2dSpriteDefinition,
// tk2dSpriteCollectionSize): a collection is a list of named sprite definitions. Collections are
// art, which is not here: one that Resources loads is a blank placeholder with no definitions.
// A collection made from a texture at run time holds the one sprite of that texture.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

    /// <summary>The index of the first definition of that name, or -1 when there is none.</summary>
    public int GetSpriteIdByName(string name)
    {
        for (int i = 0; i < spriteDefinitions.Length; i++)
        {
            if (spriteDefinitions[i].name == name)
                return i;
        }
        return -1;
    }
}

[Serializable]
public class tk2dSpriteDefinition
{
    public string name;
    public Material material;
    public Material materialInst;
    /// <summary>The sprite's box in its own space, in world units at scale 1.</summary>
    public Bounds bounds;
}

/// <summary>How many world units a texture pixel takes.</summary>
public class tk2dSpriteCollectionSize
{
    internal float unitsPerPixel;

    /// <summary>The size for a tk2dCamera, whose world unit is one screen pixel.</summary>
    public static tk2dSpriteCollectionSize ForTk2dCamera()
    {
        return new tk2dSpriteCollectionSize { unitsPerPixel = 1f };
    }
}
