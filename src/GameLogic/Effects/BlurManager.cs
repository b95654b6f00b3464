namespace Divine_Justice_Zero.GameLogic.Effects
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// Pinta un quad de pantalla completa amb la tècnica de l'efecte Blur (fos a negre)
    /// </summary>
    public class BlurManager
    {
        private Effect effect;
        private VertexPositionTexture[] quad;

        public BlurManager(GraphicsDevice device, Effect effect, int width, int height)
        {
            this.effect = effect;
            this.quad = new VertexPositionTexture[4] {
                new VertexPositionTexture(new Vector3(-1, 1, 0), new Vector2(0, 0)),
                new VertexPositionTexture(new Vector3(1, 1, 0), new Vector2(1, 0)),
                new VertexPositionTexture(new Vector3(-1, -1, 0), new Vector2(0, 1)),
                new VertexPositionTexture(new Vector3(1, -1, 0), new Vector2(1, 1))
            };
        }

        /// <summary>
        /// Pinta el quad amb la tècnica i el color donats (la textura, si n'hi ha, a la unitat 0)
        /// </summary>
        public void RenderScreenQuad(GraphicsDevice device, BlurTechnique technique, Texture2D texture, Vector4 color)
        {
            this.effect.CurrentTechnique = this.effect.Techniques[technique.ToString()];
            this.effect.Parameters["Color"].SetValue(color);
            device.Textures[0] = texture;
            this.effect.CurrentTechnique.Passes[0].Apply();
            device.DrawUserPrimitives(PrimitiveType.TriangleStrip, this.quad, 0, 2);
        }
    }
}
