using Assets.Scripts.Workshop.LevelManagement;
using UnityEngine;

namespace Assets.Scripts.Workshop.WallsManager
{
    /// <summary>
    /// Builds a wall or floor piece: its tiled and sliced sprites take the construct data's
    /// dimensions, and its flips mirror the sprites.
    /// </summary>
    public static class ConstructorController
    {
        public static void ApplyData(GameObject clip, UObjectContructorData data)
        {
            foreach (tk2dTiledSprite sprite in clip.GetComponentsInChildren<tk2dTiledSprite>(true))
            {
                sprite.dimensions = data.Dimensions;
                Flip(sprite, data);
            }
            foreach (tk2dSlicedSprite sprite in clip.GetComponentsInChildren<tk2dSlicedSprite>(true))
            {
                sprite.dimensions = data.Dimensions;
                Flip(sprite, data);
            }
        }

        private static void Flip(tk2dBaseSprite sprite, UObjectContructorData data)
        {
            Vector3 scale = sprite.scale;
            scale.x = data.FlipX ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
            scale.y = data.FlipY ? -Mathf.Abs(scale.y) : Mathf.Abs(scale.y);
            sprite.scale = scale;
        }
    }
}
