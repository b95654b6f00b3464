using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Divine_Justice_Zero.Screens
{
    /// <summary>
    /// Obertura de l'stage: es mostra fins que s'acaba i llavors arrenca el rellotge de l'escenari
    /// </summary>
    class EventScreen
    {
        /// <summary> Durada de l'obertura en segons </summary>
        private const float duration = 3f;

        private GameScreen gameScreen;
        private SpriteFont font;
        private string text;
        private float time;
        private bool active;

        public EventScreen(GameScreen gameScreen)
        {
            this.gameScreen = gameScreen;
        }

        public void SetEvent(string id)
        {
            this.text = "Stage " + id;
            this.time = 0f;
            this.active = true;
        }

        public void LoadContent(ref ContentManager content, ref SpriteBatch sp)
        {
            this.font = content.Load<SpriteFont>("Fonts/MenuFont");
        }

        public void Update(ref InputManager accio, ref GameTime gTime)
        {
            if (!this.active)
                return;
            //Amb la pausa l'obertura es deixa: en tornar, GameScreen arrenca l'escenari
            this.time += (float)gTime.ElapsedGameTime.TotalSeconds;
            if (accio.Start || accio.Back)
                this.active = false;
            else if (this.time >= duration)
            {
                this.active = false;
                this.gameScreen.ScenStart();
            }
        }

        public void Draw(ref SpriteBatch sp)
        {
            if (!this.active)
                return;
            Vector2 size = this.font.MeasureString(this.text);
            sp.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            sp.DrawString(this.font, this.text, new Vector2(640f, 340f) - size / 2f, Color.Yellow);
            sp.End();
        }
    }
}
