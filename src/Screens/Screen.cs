using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Divine_Justice_Zero.Sistema;
using EvraRa;

namespace Divine_Justice_Zero.Screens
{
    /// <summary>
    /// Pantalla base que gestiona el ScreenManager
    /// </summary>
    class Screen
    {
        /// <summary> ScreenManager del joc </summary>
        protected ScreenManager screenManager;
        /// <summary> Sprites de la pantalla </summary>
        protected SpriteHelper spriteHelper;
        /// <summary> Font de la pantalla </summary>
        protected SpriteFont font;

        public Screen(ScreenManager parent)
        {
            this.screenManager = parent;
        }

        /// <summary>
        /// Carrega la font i prepara els sprites. El ContentManager és el comú del joc: no es descarrega.
        /// </summary>
        public virtual void LoadContent(ref ContentManager content, ref SpriteBatch sp)
        {
            // The font is loaded on every LoadContent call. The shared ContentManager returns its
            // cached asset after the first load.
            this.font = content.Load<SpriteFont>("Fonts/MenuFont");
            // Created only on the first load. Later loads reuse the same helper, which keeps the
            // font it was built with.
            if (this.spriteHelper == null)
                this.spriteHelper = new SpriteHelper(content, this.font);
        }

        public virtual void UnloadContent()
        {
        }

        public virtual void Update(ref InputManager accio, ref GameTime gTime)
        {
        }

        public virtual void Draw(ref SpriteBatch sp)
        {
        }
    }
}
