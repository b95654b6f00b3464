using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Divine_Justice_Zero.GameLogic.Entities
{
    /// <summary>
    /// Power-up que deixa caure un enemic: encén el plug de velocitat o el d'escut
    /// </summary>
    class PowerUp
    {
        private Texture2D texture;
        private Rectangle bound;
        private bool speed;

        public PowerUp(bool speed)
        {
            this.speed = speed;
            this.bound = new Rectangle(0, 0, 32, 32);
        }

        public Rectangle Bound { get { return bound; } }
        /// <summary> Plug de velocitat (si no, d'escut) </summary>
        public bool Speed { get { return speed; } }

        /// <summary>
        /// Cau des de la posició de l'enemic
        /// </summary>
        public void LoadContent(ref ContentManager content, Vector3 position)
        {
            this.texture = content.Load<Texture2D>(this.speed ? "PowerUps/Speed" : "PowerUps/Shield");
            this.bound.X = (int)position.X;
            this.bound.Y = (int)position.Y;
        }

        public void Update(float seconds)
        {
            this.bound.X -= (int)(120 * seconds + 0.5f);
        }

        public void Draw(ref SpriteBatch sp)
        {
            sp.Draw(this.texture, this.bound, Color.White);
        }
    }
}
