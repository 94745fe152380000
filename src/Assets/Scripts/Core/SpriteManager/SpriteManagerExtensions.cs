namespace Assets.Scripts.Core.SpriteManager
{
    /// <summary>
    /// The SpriteManager helpers called on the sprite or text itself (_paperBase.SetAlpha(a)); each
    /// hands on to the SpriteManager method of the same name.
    /// </summary>
    public static class SpriteManagerExtensions
    {
        public static void SetAlpha(this tk2dBaseSprite spriteRef, float alpha)
        {
            SpriteManager.SetAlpha(spriteRef, alpha);
        }

        public static void SetAlpha(this tk2dTextMesh spriteRef, float alpha)
        {
            SpriteManager.SetAlpha(spriteRef, alpha);
        }
    }
}
