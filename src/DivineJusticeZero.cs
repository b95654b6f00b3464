/*
 * Game host that sets up a 1280x720 back buffer and hands every frame's update and draw to one
 * ScreenManager, which also receives the content manager and the single SpriteBatch when content
 * loads. The screen manager's Dispose is hooked to the Exiting event.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Divine_Justice_Zero.Sistema;

namespace Divine_Justice_Zero
{
    /// <summary>
    /// Joc principal: finestra de 720p i ScreenManager
    /// </summary>
    class DivineJusticeZero : Game
    {
        private GraphicsDeviceManager graphics;
        private SpriteBatch sp;
        private ScreenManager screenManager;

        public DivineJusticeZero()
        {
            this.graphics = new GraphicsDeviceManager(this);
            this.graphics.PreferredBackBufferWidth = 1280;
            this.graphics.PreferredBackBufferHeight = 720;
            this.Content.RootDirectory = "Content";
            this.screenManager = new ScreenManager(this);
            // Subscribing Dispose to Exiting makes the screen manager's Dispose run when the game
            // starts exiting, with no override of the exit path.
            this.Exiting += this.screenManager.Dispose;
        }

        internal ScreenManager ScreenManager
        {
            get { return this.screenManager; }
        }

        protected override void LoadContent()
        {
            // The SpriteBatch needs the GraphicsDevice, which only exists from LoadContent on, so
            // it is created here and not in the constructor, then passed to the screen manager for
            // its drawing.
            this.sp = new SpriteBatch(this.GraphicsDevice);
            this.screenManager.LoadContent(this.Content, this.sp);
        }

        protected override void Update(GameTime gameTime)
        {
            // The screen manager updates before base.Update, so any registered game components
            // update after the screens.
            this.screenManager.Update(ref gameTime);
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            this.screenManager.Draw(ref this.sp);
            base.Draw(gameTime);
        }
    }
}
