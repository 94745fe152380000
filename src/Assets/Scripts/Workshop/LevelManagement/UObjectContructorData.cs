using Assets.Scripts.Workshop.WallsManager;
using UnityEngine;

namespace Assets.Scripts.Workshop.LevelManagement
{
    /// <summary>
    /// How a static scene object (a wall or floor piece) is built: its size in tiles, flips,
    /// direction and sprite anchor. ConstructorController applies it to the object's clip.
    /// </summary>
    public class UObjectContructorData
    {
        public Vector2 Dimensions;
        public bool FlipX;
        public bool FlipY;
        public bool IsWall;
        public WallItemData.DirectionE WallDirection;
        public tk2dBaseSprite.Anchor Anchor;
    }
}
