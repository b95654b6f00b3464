/*
 * Scrolls copies of one decoration texture to the left by a fixed step on each update. Each copy
 * wraps back to the right of the 1280 px screen once it has fully left on the left side.
 * LoadContent must run before Update, because the wrap test reads the texture width. Draw expects
 * a SpriteBatch that is already begun.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Divine_Justice_Zero.GameLogic
{
    /// <summary>
    /// Decorat del fons: es desplaça cap a l'esquerra i torna a entrar per la dreta
    /// </summary>
    public class BgDecoration
    {
        private Vector2[] positions;
        private float speed;
        private string name;
        private Texture2D texture;

        public BgDecoration(Vector2[] positions, float speed, string name)
        {
            this.positions = positions;
            this.speed = speed;
            this.name = name;
        }

        public void LoadContent(ref ContentManager content)
        {
            this.texture = content.Load<Texture2D>("Decorations/" + this.name);
        }

        public void Update()
        {
            for (int i = 0; i < this.positions.Length; i++)
            {
                // Speed is applied per call, not per second, so the scroll rate follows the frame
                // rate.
                this.positions[i].X -= this.speed;
                if (this.positions[i].X <= -this.texture.Width)
                    this.positions[i].X += 1280 + this.texture.Width;
            }
        }

        public void Draw(ref SpriteBatch sp)
        {
            for (int i = 0; i < this.positions.Length; i++)
                sp.Draw(this.texture, this.positions[i], Color.White);
        }
    }
}
