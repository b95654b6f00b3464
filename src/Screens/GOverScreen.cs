/*
 * Ends a game. When loaded, it picks the title from the player's remaining life and the trial mode
 * flag, then shows it above a single menu item on the shared menu background. On Accept it asks
 * the screen manager for the next screen. LoadContent must run before Update or Draw, because it
 * creates the menu that MenuScreen walks.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

using Divine_Justice_Zero.Screens.Utils;
using Divine_Justice_Zero.Sistema;

namespace Divine_Justice_Zero.Screens
{
    /// <summary>
    /// Fi de la partida: Game Over o joc acabat
    /// </summary>
    class GOverScreen : MenuScreen
    {
        private string title;

        public GOverScreen(ScreenManager parent)
            : base(parent)
        {
        }

        public override void LoadContent(ref ContentManager content, ref SpriteBatch sp)
        {
            base.LoadContent(ref content, ref sp);
            spriteHelper.AddSprite("Bg", "Backgrounds/SecondMenu", 0f, 0f);
            spriteHelper.AddSprite("BtnA", "Buttons/btnA", 225, 610, 0, 1, 255, "Accept");
            //Només s'arriba aquí amb vida i sense ser versió de prova després de l'últim stage
            if (screenManager.GetPlayer().Param.Life > 0 && !Guide.IsTrialMode)
                title = "Game Finished";
            else
                title = "Game Over";
            menu = new MenuItem[1];
            menu[0] = new MenuItem("Main", "Main Menu", this.font, new Vector2(220f, 305f), Color.White, Color.Yellow, true);
        }

        public override void Update(ref InputManager accio, ref GameTime gTime)
        {
            base.Update(ref accio, ref gTime);
            // With one item the selection cannot change, so only Accept matters here; the
            // arguments are the same as PauseScreen's Quit.
            if (accio.Accept)
                screenManager.SetNextScreen(0x00, 5);
        }

        public override void Draw(ref SpriteBatch sp)
        {
            base.Draw(ref sp);
            sp.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            // Drawn after base.Draw in a batch of its own, so the title sits over the background,
            // 100 pixels above the menu item.
            sp.DrawString(this.font, title, new Vector2(220f, 205f), Color.Yellow);
            sp.End();
        }
    }
}
