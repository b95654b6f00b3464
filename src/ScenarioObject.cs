using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Divine_Justice_Zero
{
    public abstract class ScenarioObject
    {
        /// <summary>
        /// Inicialitzacions d'un scenari
        /// </summary>
        public ScenarioObject(int moment, Vector3 position)
        {
            this.moment = moment;
            this.position = position;
        }

        public ScenarioObject()
        {
        }
        //Atributs de l'objecte scenari

        /// <summary>
        /// Este atributo indica el momento en el que aparece el objeto
        /// </summary>
        protected float moment;
        /// <summary>
        /// Este atributo indica la posicion en la que aparece el objeto en la pantalla
        /// </summary>
        protected Vector3 position;
        protected Vector3 nextPos;
        protected Rectangle bounding;

        /// <summary>
        /// Este metodo se encarga de gestionar el loading del objeto
        /// </summary>
        /// <param name="content">atributo content del ScreenManager</param>
        public abstract void LoadContent(ref ContentManager content, ref SpriteBatch sp);

        /// <summary>
        /// Este metodo se encarga de actualizar el objeto
        /// </summary>
        public abstract void Update(float seconds);
        public abstract void Draw(ref SpriteBatch sp, int exploCount, Vector2 exploPos);

        /// <summary>
        /// Propietats
        /// </summary>
        public Rectangle Bounding
        {
            get { return bounding; }
            set { bounding = value; }
        }
        public float Moment
        {
            get { return moment; }
            set { moment = value; }
        }
        public Vector3 Position
        {
            get { return position; }
            set { position = value; }
        }
    }
}
