/*
 * Runs the title screen in two states, chosen by startPressed: first a blinking "Press Start"
 * prompt, then, once Login() reports a nonzero value, a three-item menu with Accept and Cancel
 * button sprites. Update flips between the two states and, in the menu state, hands the chosen
 * item's Name to the screen manager. Draw reads the same flag to pick what to paint, and advances
 * the blink counter only while the prompt is shown.
 */
namespace Divine_Justice_Zero
{
    using Divine_Justice_Zero.Screens.Utils;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Media;
    using Microsoft.Xna.Framework.Audio;
    using Divine_Justice_Zero.Sistema;

    /// <summary>
    /// Main Screen
    /// </summary>
    class MainScreen:MenuScreen
    { 
        /// <summary> Estado del boton Inicio </summary>
        private bool startPressed ;
        /// <summary> Variable temporizadora </summary>
        private int count ;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Screen Manager del Juego</param>
        public MainScreen(ScreenManager parent)
            : base(parent)
        {
            startPressed = false;
            count = 0;
            MusicManager.Volume = 0.9f;
        }
        /// <summary>
        /// Carga los Elementos
        /// </summary>
        /// <param name="content">Content Manager del Juego</param>
        /// <param name="sp">SpeiteBatch Común</param>
        public override void LoadContent(ref ContentManager content,ref SpriteBatch sp)
        {
            base.LoadContent(ref content, ref sp);
            spriteHelper.AddSprite("Bg", "Backgrounds/MainMenu", 0, 0, 0, 1, 255);
            //Opciones del menú Principal
            menu = new MenuItem[3];
            // Each item starts unselected, and each sits at its own fixed position. Draw prefixes
            // the selected one with "*".
            menu[0] = new MenuItem("History", "Game Start", font, new Vector2(545, 205), Color.White, Color.Yellow, false);
            menu[1] = new MenuItem("Options", "Options", font, new Vector2(510, 255), Color.White, Color.Yellow, false);
            menu[2] = new MenuItem("Exit", "Exit", font, new Vector2(480, 305), Color.White, Color.Yellow, false);
            MusicManager.play(content.Load<Song>("Music/Menu"));
            selectedItem = 0;
            // This keeps the highlighted item in step with selectedItem = 0. Without it, no item
            // would show as selected at first.
            menu[0].Selected = true;
        }
        /// <summary>
        /// Actuliza la pantalla principal
        /// </summary>
        /// <param name="accio">Dataprovider de input</param>
        /// <param name="gTime">gameTime</param>
        public override void Update(ref InputManager accio, ref GameTime gTime)
        {
            // The base update runs every frame, in both states, before this screen's own checks.
            base.Update(ref accio, ref gTime);
            if (startPressed)
            {
                if (accio.Back)
                {
                    startPressed = false;
                    // These remove, by name, the two button sprites added when the menu opened.
                    // Back returns the screen to the prompt state.
                    spriteHelper.RemoveSprite("BtnA");
                    spriteHelper.RemoveSprite("BtnB");
                    // Returning here means an Accept in the same frame as Back is ignored.
                    return;
                }
                if (accio.Accept)
                {
                    //Selecciona el cambio de pantalla según la opción
                    switch (menu[selectedItem].Name)
                    {
                        // Each case matches a Name given in LoadContent. The two numbers are
                        // passed unchanged to the screen manager.
                        case "History":
                            //Haga al pantalla de historia general
                            screenManager.SetNextScreen(3, 5);
                            break;
                        case "Hardcore":
                            screenManager.SetNextScreen(3, 5);
                            break;
                        case "Options":
                            screenManager.SetNextScreen(1, 5);
                            break;
                        case "Exit":
                            screenManager.Exit();
                            break;
                    }
                }
            }
            else
            {
                // Login is only checked while the prompt is showing. The flag then flips, so the
                // button sprites are added once for each time the menu opens.
                if (accio.Login() != 0)
                {
                    spriteHelper.AddSprite("BtnA", "Buttons/btnA", 225, 610, 0, 1, 255, "Accept");
                    spriteHelper.AddSprite("BtnB", "Buttons/btnB", 635, 610, 0, 1, 255, "Cancel");
                    startPressed = true;
                }
            }

        }
        /// <summary>
        /// Pinta el sprite
        /// </summary>
        /// <param name="sp">SpriteBatch Común</param>
        public override void Draw(ref SpriteBatch sp)
        {
            // The helper's sprites, which are the background and the buttons, are drawn before
            // this method opens its own batch for the text.
            spriteHelper.DrawSprites(ref sp);
            sp.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            if (startPressed)
            {
                for (int i = 0; i < menu.Length; i++)
                {
                    menu[i].Draw(ref sp);
                }
            }
            else
            {
                // This makes the prompt blink. At count 100 the counter resets to 0 and is then
                // raised to 1, so each later cycle lasts 100 frames: the text shows while count is
                // 1 to 49 and is hidden while it is 50 to 100.
                if (count < 50)
                    sp.DrawString(font, "Press Start", new Vector2(387.87878f, 436.36365f), Color.Yellow);
                else if (count == 100)
                    count = 0;
                count++;
            }
            sp.End();
        }
    }
}
