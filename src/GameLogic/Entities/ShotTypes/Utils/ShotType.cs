using System.Collections.Generic;
using Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Shots;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Utils
{
    /// <summary>
    /// Tipus de tret. Dos usos: el del jugador, un nombre fix de trets (shotLimit) que es reutilitzen
    /// (isFree, mètodes *Free, cap a la dreta), i el dels enemics, una llista que creix amb cada tret
    /// i en treu els alliberats (cap a l'esquerra).
    /// </summary>
    public class ShotType
    {
        protected List<Shot> shot;
        protected int shotLimit;
        protected Texture2D[] texture;
        protected Color color;

        private int id;
        private int speed;
        private int power;

        public ShotType() : this(0, 0, 1, 0, 0) { }

        public ShotType(int id, int shotLimit, int animation, int speed, int power)
        {
            this.id = id;
            this.shotLimit = shotLimit;
            this.speed = speed;
            this.power = power;
            this.color = Color.White;
            this.shot = new List<Shot>();
            for (int i = 0; i < shotLimit; i++)
                this.shot.Add(new Shot());
        }

        public List<Shot> Shot { get { return shot; } }
        public int ShotLimit { get { return shotLimit; } }
        /// <summary> Velocitat: píxels per segon (jugador) o per fotograma (enemics) </summary>
        public int Speed { get { return speed; } set { speed = value; } }
        public int Power { get { return power; } }

        /// <summary>
        /// Carrega la textura i dóna la seva mida als trets
        /// </summary>
        public virtual void LoadContent(ref ContentManager content, ref SpriteBatch sp)
        {
            this.texture = new Texture2D[] { content.Load<Texture2D>("Shots/Shot" + this.id) };
            foreach (Shot s in this.shot)
            {
                s.bounding.Width = this.texture[0].Width;
                s.bounding.Height = this.texture[0].Height;
            }
        }

        /// <summary>
        /// Dispara el primer tret lliure des de la posició
        /// </summary>
        public virtual void DoShot(Vector3 position)
        {
            foreach (Shot s in this.shot)
            {
                if (s.isFree)
                {
                    s.bounding.X = (int)position.X;
                    s.bounding.Y = (int)position.Y;
                    s.isFree = false;
                    break;
                }
            }
        }

        public virtual void UpdateFree(float seconds)
        {
            int dif = (int)(this.speed * seconds);
            foreach (Shot s in this.shot)
            {
                if (!s.isFree)
                {
                    s.bounding.X += dif;
                    if (s.bounding.X >= 1280)
                        s.isFree = true;
                }
            }
        }

        public virtual void DrawFree(ref SpriteBatch sp)
        {
            foreach (Shot s in this.shot)
            {
                if (!s.isFree)
                    sp.Draw(this.texture[0], s.bounding, this.color);
            }
        }

        /// <summary>
        /// Tret d'un enemic: un de nou a la llista, centrat en la posició
        /// </summary>
        public void AddShot(Vector3 position)
        {
            Shot s = new Shot(new Rectangle((int)position.X, (int)position.Y - this.texture[0].Height, this.texture[0].Width, this.texture[0].Height));
            s.isFree = false;
            this.shot.Add(s);
        }

        /// <summary>
        /// Trets dels enemics: avancen cap a l'esquerra i es treuen els alliberats o fora de pantalla
        /// </summary>
        public void Update(ref GameTime gTime)
        {
            foreach (Shot s in this.shot)
                s.bounding.X -= this.speed;
            this.shot.RemoveAll(delegate(Shot s) { return s.isFree || s.bounding.X <= -20; });
        }
    }
}
