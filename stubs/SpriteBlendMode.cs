// Stand-in for XNA 3.1's SpriteBlendMode and SpriteBatch.Begin(SpriteBlendMode), which MonoGame
// lacks. AlphaBlend blends source alpha over the target, as XNA 3.1 did for content whose alpha is
// not premultiplied (the way this game's content is stored).
namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode
    {
        AlphaBlend
    }

    public static class SpriteBlendModeExtensions
    {
        public static void Begin(this SpriteBatch spriteBatch, SpriteBlendMode blendMode)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
        }
    }
}
