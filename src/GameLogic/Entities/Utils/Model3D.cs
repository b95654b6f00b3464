using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Divine_Justice_Zero.GameLogic.Entities.Utils
{
    /// <summary>
    /// Classe encarregada de la gestió dels enemics i la nau principal del jugador
    /// </summary>
    public class Model3D
    {

        /// <summary>
        /// contigut del model que es llegitx per la resta de funcions de la classe descrita i per gametype
        /// </summary>
        protected Model model;

        /// <summary>
        /// Carrega el model amb la càmera ortogràfica de 720p: les posicions són en píxels
        /// </summary>
        protected void LoadModel(ref ContentManager content, string asset)
        {
            // Only Meshes[0] is set up here and drawn below, so any other mesh in the asset is
            // ignored.
            model = content.Load<Model>("Models/" + asset);
            foreach (Effect effect in model.Meshes[0].Effects)
            {
                effect.Parameters["View"].SetValue(Matrix.Identity);
                // Off-center ortho over 0..1280 by 720..0 makes one unit one pixel, with y growing
                // downward like screen coordinates. Depth runs from -2000 to 2000.
                effect.Parameters["Projection"].SetValue(Matrix.CreateOrthographicOffCenter(0, 1280, 720, 0, -2000, 2000));
            }
        }
        public void DrawModel3D(int exploCount, Vector2 exploPos, Vector3 position, Vector3 lightPos, float rotaX, float rotaY, int damaged, ref SpriteBatch sp)
        {
            //shader pel model
            Matrix world = Matrix.CreateRotationX(MathHelper.ToRadians(rotaX)) *
                Matrix.CreateRotationY(MathHelper.ToRadians(rotaY)) * Matrix.CreateTranslation(position);//c'est ici le transformation
            foreach (Effect effect in model.Meshes[0].Effects)
             {
                 
                 // Every call resets light position and colours, so the orange values left by the
                 // explosion pass below never carry into the next draw.
                 effect.Parameters["LightPosition"].SetValue(lightPos);

                 // amb lo del recibir dana fent una mica de carrega i descarrega li fiquem aquestes dades i ja fundamenta!!! 
                 if (damaged > 0)  // si ha rebut dana amb from blue 
                 {
                     

                     effect.Parameters["LightColor"].SetValue(new Vector4(0.5f, 0.5f, 1f, 1f));
                     effect.Parameters["AmbientLightColor"].SetValue(new Vector4(0.4f, 0.4f, 0.8f, 1f));
                 }
                 else{
                     effect.Parameters["LightColor"].SetValue(new Vector4(0.3f, 0.3f, 0.3f, 1f));
                     effect.Parameters["AmbientLightColor"].SetValue(new Vector4(0.8f, 0.8f, 0.8f, 1f));
                 }

                 effect.Parameters["World"].SetValue(world);

             }
            // Only the first effect's first pass is applied, and every part is drawn with it.
            model.Meshes[0].Effects[0].CurrentTechnique.Passes[0].Apply();
            foreach (ModelMeshPart part in model.Meshes[0].MeshParts)
            {
                // Parts with no primitives are skipped.
                if (part.PrimitiveCount > 0)
                {
                    sp.GraphicsDevice.SetVertexBuffer(part.VertexBuffer);
                    sp.GraphicsDevice.Indices = part.IndexBuffer;
                    sp.GraphicsDevice.DrawIndexedPrimitives
                    (PrimitiveType.TriangleList, part.VertexOffset, 0, part.NumVertices, part.StartIndex, part.PrimitiveCount);
                }
            }


            // This is a second pass over the same geometry. Additive blending with depth read-only
            // adds the explosion glow on top without changing the depth buffer.
            if (exploCount > 0)
            {
                //Amb aquestes tres linies, podem jugar amb el clar-fosc que fan els explosos fent que el mar no s'il·lumini per ells.


                sp.GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;
                sp.GraphicsDevice.BlendState = BlendState.Additive;

                foreach (Effect effect in model.Meshes[0].Effects)
                {
                    // An exploCount of 2 gives twice the orange of any other positive count.
                    if (exploCount == 2)
                    {
                        effect.Parameters["LightColor"].SetValue(new Vector4(0.6f, 0.3f, 0f, 1f));
                    }
                    else
                    {
                        effect.Parameters["LightColor"].SetValue(new Vector4(0.3f, 0.15f, 0f, 1f));
                    }
                    // For example, position (600,300,900) and exploPos (100,50) put the light at
                    // (500,250,400).
                    effect.Parameters["LightPosition"].SetValue(position - new Vector3(exploPos, 500));
                    effect.Parameters["AmbientLightColor"].SetValue(new Vector4(0f, 0f, 0f, 1f));
                }
                model.Meshes[0].Effects[0].CurrentTechnique.Passes[0].Apply();
                foreach (ModelMeshPart part in model.Meshes[0].MeshParts)
                {
                    if (part.PrimitiveCount > 0)
                    {
                        sp.GraphicsDevice.SetVertexBuffer(part.VertexBuffer);
                        sp.GraphicsDevice.Indices = part.IndexBuffer;
                        sp.GraphicsDevice.DrawIndexedPrimitives
                        (PrimitiveType.TriangleList, part.VertexOffset, 0, part.NumVertices, part.StartIndex, part.PrimitiveCount);
                    }
                }
                // Later draws expect opaque blending and default depth again.
                sp.GraphicsDevice.BlendState = BlendState.Opaque;
                sp.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            }

        }
    }
   }
