// Stand-in for 2D Toolkit's tk2dStaticSpriteBatcher and tk2dBatchedSprite: a component that keeps
// a list of sprites (collection, sprite id, name, place) to show as one batch, and its flags.
// Nothing is drawn here, and the art that would give the batch's colliders is not here either, so
// Build has nothing to make from the list.
using System;
using UnityEngine;

public class tk2dStaticSpriteBatcher : MonoBehaviour
{
    [Flags]
    public enum Flags
    {
        GenerateCollider = 1
    }

    public tk2dBatchedSprite[] batchedSprites = new tk2dBatchedSprite[0];
    [SerializeField] private Flags flags;

    public void SetFlag(Flags flag, bool value)
    {
        flags = value ? flags | flag : flags & ~flag;
    }

    public void Build()
    {
    }
}

[Serializable]
public class tk2dBatchedSprite
{
    public string name = string.Empty;
    public tk2dSpriteCollectionData spriteCollection;
    public int spriteId;
    public Vector3 position;
    public Matrix4x4 relativeMatrix = Matrix4x4.identity;
}
