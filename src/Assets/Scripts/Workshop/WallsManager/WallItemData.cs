using UnityEngine;

namespace Assets.Scripts.Workshop.WallsManager
{
    /// <summary>
    /// A wall piece drawn in the editor: where its lower-left corner stands, its size in tiles,
    /// the side it faces and its flips.
    /// </summary>
    public class WallItemData
    {
        public enum DirectionE
        {
            Left,
            Right,
            Up,
            Down
        }

        public DirectionE Direction = DirectionE.Up;
        public Vector2 Dimmensions = Vector2.one;
        public bool FlipX;
        public bool FlipY;
        public Vector2 Position;
    }
}
