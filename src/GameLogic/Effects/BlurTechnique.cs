/*
 * Lists four named blur technique choices: two color-based modes and separate horizontal and
 * vertical blur passes.
 */
namespace Divine_Justice_Zero.GameLogic.Effects
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;

    public enum BlurTechnique
    {
        Color,
        ColorTexture,
        BlurHorizontal,
        BlurVertical

    }
}
