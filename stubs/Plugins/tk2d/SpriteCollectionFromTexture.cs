// Stand-in for 2D Toolkit's run-time namespace tk2dRuntime: the making of a sprite collection
// from a texture, which tk2dSprite.CreateFromTexture uses.
using UnityEngine;

namespace tk2dRuntime
{
    internal static class SpriteCollectionFromTexture
    {
        /// <summary>
        /// A collection with one sprite: the texture's region, its box in world units by the size,
        /// centred so that the anchor (pixels from the region's lower left) is the sprite's origin.
        /// The collection sits on an inactive object of its own, so that it outlives the sprites
        /// that use it.
        /// </summary>
        public static tk2dSpriteCollectionData Create(Texture texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor)
        {
            float unit = size.unitsPerPixel;
            var holder = new GameObject("SpriteCollection " + texture.name);
            holder.SetActive(false);
            var data = holder.AddComponent<tk2dSpriteCollectionData>();
            var def = new tk2dSpriteDefinition
            {
                name = texture.name,
                material = new Material { mainTexture = texture },
                bounds = new Bounds(
                    new Vector3((region.width / 2f - anchor.x) * unit, (region.height / 2f - anchor.y) * unit, 0f),
                    new Vector3(region.width * unit, region.height * unit, 0f))
            };
            def.materialInst = def.material;
            data.spriteDefinitions = new[] { def };
            return data;
        }
    }
}
