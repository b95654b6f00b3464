/*
 * Pause menu with two items. Update lets MenuScreen move the selection first, then on Accept turns
 * the selected item's name into a screen request.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using Divine_Justice_Zero.Screens.Utils;
using Divine_Justice_Zero.Sistema;

namespace Divine_Justice_Zero.Screens
{
    /// <summary>
    /// Pantalla de pausa: tornar a la partida o sortir al menú principal
    /// </summary>
    class PauseScreen : MenuScreen
    {
        public PauseScreen(ScreenManager parent)
            : base(parent)
        {
        }

        public override void LoadContent(ref ContentManager content, ref SpriteBatch sp)
        {
            base.LoadContent(ref content, ref sp);
            spriteHelper.AddSprite("Bg", "Backgrounds/SecondMenu", 0f, 0f);
            menu = new MenuItem[2];
            menu[0] = new MenuItem("Resume", "Resume", this.font, new Vector2(220f, 205f), Color.White, Color.Yellow, false);
            menu[1] = new MenuItem("Quit", "Quit", this.font, new Vector2(220f, 255f), Color.White, Color.Yellow, false);
            // Reset on every load, so the highlight starts on Resume each time the pause opens,
            // whatever was chosen before.
            selectedItem = 0;
        }

        public override void Update(ref InputManager accio, ref GameTime gTime)
        {
            base.Update(ref accio, ref gTime);
            if (accio.Accept)
            {
                // Chooses by Name, so the case labels must match the names given in LoadContent;
                // any other name makes Accept do nothing.
                switch (menu[selectedItem].Name)
                {
                    case "Resume":
                        screenManager.SetNextScreen(0x04, 5);
                        break;
                    case "Quit":
                        screenManager.SetNextScreen(0x00, 5);
                        break;
                }
            }
        }
    }
}
