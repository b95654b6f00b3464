/*
 * Presents a four-entry options menu. Music and sound volume are edited on working copies, which
 * are written back to MusicManager and AudioManager only when the save entry is accepted.
 * LoadContent reads the current volumes and builds the menu. Update changes the copies with left
 * and right and asks the ScreenManager to return to screen 0, the MainScreen in its list. Draw
 * prints the percentage labels beside the first two entries. Each load re-reads the managers, so
 * unsaved changes are dropped when the screen is next opened.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Divine_Justice_Zero.Screens.Utils;
using Divine_Justice_Zero.Sistema;

namespace Divine_Justice_Zero.Screens
{
    class OptionScreen : MenuScreen
    {
        private string[] options;
        /// <summary>
        /// Label positions share their y values with the menu rows (155, 205, ...), so
        /// opPosition[i] sits to the right of menu[i]; Draw uses only as many of them as options
        /// holds.
        /// </summary>
        private Vector2[] opPosition;
        private SpriteBatch sp;
        private float svolume;
        private float mvolume;

        public OptionScreen(ScreenManager parent) : base(parent)
        {
            options = new string[2];
            opPosition = new Vector2[4] { new Vector2(480f, 155f), new Vector2(510f, 205f), new Vector2(510f, 255f), new Vector2(510f, 305f) };
        }


        //Carrega els recursos (imatges, fonts, etc.) d'aquesta pantalla.
        public override void LoadContent(ref Microsoft.Xna.Framework.Content.ContentManager content, ref SpriteBatch sp)
        {
            base.LoadContent(ref content, ref sp);
            this.sp = sp;

            spriteHelper.AddSprite("Bg", "Backgrounds/SecondMenu", 0f, 0f);

            svolume = AudioManager.Volume;
            mvolume = MusicManager.Volume;
            // Percentages are truncated, not rounded: 0.495 becomes (int)49.5 = 49, shown as
            // "49%".
            options[0] = ((int)(100 * mvolume)).ToString() + "%";
            options[1] = ((int)(100 * svolume)).ToString() + "%";
            menu = new MenuItem[4];
            menu[0] = new MenuItem("MVolume", "Music Volume: ", this.font, new Vector2(220f, 155f), Color.White, Color.Yellow, false);
            menu[1] = new MenuItem("SVolume", "Sound Volume: ", this.font, new Vector2(220f, 205f), Color.White, Color.Yellow, false);
            menu[2] = new MenuItem("Exit", "Exit without Saving", this.font, new Vector2(220f, 255f), Color.White, Color.Yellow, false);
            menu[3] = new MenuItem("SExit", "Save and Exit", this.font, new Vector2(220f, 305f), Color.White, Color.Yellow, false);
           
        }

        //Descarrega els recursos de la pantalla.
        public override void UnloadContent()
        {
            svolume = 0f;
            mvolume = 0f;
            sp = null;
            
            base.UnloadContent();
        }

        public override void Update(ref InputManager accio, ref GameTime gTime)
        {
            base.Update(ref accio, ref gTime);
            if (accio.Accept)
            {
                switch (menu[selectedItem].Name)
                {
                    case "Exit":
                        // SetNextScreen ignores the request if another switch is already pending,
                        // and while a switch runs ScreenManager stops calling this Update, so no
                        // further keys are read.
                        screenManager.SetNextScreen(0x00, 5);
                        break;
                    case "SExit":
                        screenManager.SetNextScreen(0x00, 5);
                        MusicManager.Volume = mvolume;
                        AudioManager.Volume = svolume;
                        break;
                }
                
            }
            else if (accio.Back || accio.Cancel)
            {
                screenManager.SetNextScreen(0x00, 5);
            }
            else if (accio.LeftPressed)
            {
                // Each press moves a volume by 0.005, half a percent, and this guard stops
                // decrements once the value is at or below 0.005, so it stays above zero: 0.008
                // becomes 0.003 and then stops.
                if (menu[0].Selected && mvolume > 0.005f)
                {
                    mvolume -= 0.005f;
                    options[0] = ((int)(100 * mvolume)).ToString() + "%";
                }
                else if (menu[1].Selected && svolume > 0.005f)
                {
                    svolume -= 0.005f;
                    options[1] = ((int)(100 * svolume)).ToString() + "%";
                }
            }
            else if (accio.RightPressed)
            {
                // Increments stop once the value reaches 1; from 0.998, one more press gives
                // 1.003.
                if (menu[0].Selected && mvolume < 1f)
                {
                    mvolume += 0.005f;
                    options[0] = ((int)(100 * mvolume)).ToString() + "%";
                }
                else if (menu[1].Selected && svolume < 1f)
                {
                    svolume += 0.005f;
                    options[1] = ((int)(100 * svolume)).ToString() + "%";
                }
            }
        }


        public override void Draw(ref SpriteBatch sp)
        {
            base.Draw(ref sp);
            // The value labels use their own Begin/End batch, drawn after the base screen's
            // drawing.
            sp.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            for (int i = 0; i < options.Length; i++)
                sp.DrawString(this.font, options[i], opPosition[i], Color.White);
            sp.End();
        }

    }
}
