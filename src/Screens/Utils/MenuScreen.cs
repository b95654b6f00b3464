/*
 * Base for the menu screens. Subclasses fill menu in LoadContent, Update moves the selection with
 * Up and Down and wraps around, and Draw paints the screen sprites, then every item.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Divine_Justice_Zero.Sistema;

namespace Divine_Justice_Zero.Screens.Utils
{
    /// <summary>
    /// Pantalla de menú: opcions que es seleccionen amb amunt/avall
    /// </summary>
    class MenuScreen : Screen
    {
        /// <summary> Opcions del menú </summary>
        protected MenuItem[] menu;
        /// <summary> Opció seleccionada </summary>
        protected int selectedItem;

        public MenuScreen(ScreenManager parent)
            : base(parent)
        {
        }

        public override void Update(ref InputManager accio, ref GameTime gTime)
        {
            // Adding the length before subtracting keeps the value non-negative: with 3 items, Up
            // from 0 gives (0 + 3 - 1) % 3 = 2, and Down from 2 gives 0.
            if (accio.Up)
                selectedItem = (selectedItem + menu.Length - 1) % menu.Length;
            else if (accio.Down)
                selectedItem = (selectedItem + 1) % menu.Length;
            // Runs every frame, so exactly one item is marked Selected even when no key was
            // pressed.
            for (int i = 0; i < menu.Length; i++)
                menu[i].Selected = (i == selectedItem);
        }

        public override void Draw(ref SpriteBatch sp)
        {
            spriteHelper.DrawSprites(ref sp);
            sp.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            for (int i = 0; i < menu.Length; i++)
                menu[i].Draw(ref sp);
            sp.End();
        }
    }
}
