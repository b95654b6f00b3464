/*
 * Lets the player pick one of nFactions factions. LoadContent builds one item per faction,
 * MenuScreen moves the selection, and Update starts a new game with the chosen index or goes back.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using Divine_Justice_Zero.Screens.Utils;
using Divine_Justice_Zero.Sistema;

namespace Divine_Justice_Zero.Screens
{
    /// <summary>
    /// Pantalla de selecció de facció
    /// </summary>
    class SelectionScreen : MenuScreen
    {
        /// <summary> Nombre de faccions </summary>
        private int nFactions;

        public SelectionScreen(ScreenManager parent, int nFactions)
            : base(parent)
        {
            this.nFactions = nFactions;
        }

        public override void LoadContent(ref ContentManager content, ref SpriteBatch sp)
        {
            base.LoadContent(ref content, ref sp);
            spriteHelper.AddSprite("Bg", "Backgrounds/SecondMenu", 0f, 0f);
            spriteHelper.AddSprite("BtnA", "Buttons/btnA", 225, 610, 0, 1, 255, "Accept");
            spriteHelper.AddSprite("BtnB", "Buttons/btnB", 635, 610, 0, 1, 255, "Cancel");
            // nFactions must be at least one, as MenuScreen takes the selection modulo the menu
            // length.
            menu = new MenuItem[nFactions];
            // Names count from 0 and labels from 1: i = 1 gives name Faction1 and label Faction 2,
            // placed at y 205.
            for (int i = 0; i < nFactions; i++)
                menu[i] = new MenuItem("Faction" + i, "Faction " + (i + 1), this.font, new Vector2(220f, 155f + 50f * i), Color.White, Color.Yellow, false);
        }

        public override void Update(ref InputManager accio, ref GameTime gTime)
        {
            base.Update(ref accio, ref gTime);
            // Accept is tested first, so it wins if Back or Cancel arrive in the same frame; the
            // index passed is zero-based.
            if (accio.Accept)
                screenManager.NewPlay(selectedItem);
            else if (accio.Back || accio.Cancel)
                screenManager.SetNextScreen(0x00, 5);
        }
    }
}
