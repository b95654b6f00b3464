/*
 * Shows the results of a cleared stage, built from the player's counters. On Accept it asks the
 * screen manager for the next scenario, passing the same player back. Content must be loaded
 * before Update or Draw, since both use fields set there.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using Divine_Justice_Zero.Screens.Utils;
using Divine_Justice_Zero.Sistema;
using Divine_Justice_Zero.GameLogic.Entities;

namespace Divine_Justice_Zero.Screens
{
    /// <summary>
    /// Resultats de l'stage superat
    /// </summary>
    class ScoreScreen : MenuScreen
    {
        private string[] results;

        public ScoreScreen(ScreenManager parent)
            : base(parent)
        {
        }

        public override void LoadContent(ref ContentManager content, ref SpriteBatch sp)
        {
            base.LoadContent(ref content, ref sp);
            spriteHelper.AddSprite("Bg", "Backgrounds/SecondMenu", 0f, 0f);
            spriteHelper.AddSprite("BtnA", "Buttons/btnA", 225, 610, 0, 1, 255, "Accept");
            Player player = screenManager.GetPlayer();
            // Built once at load, so the lines show the counters as they stood then; later changes
            // to the player are not reflected.
            results = new string[] { "Stage Clear", "Hits: " + player.ShotsHit, "Times Damaged: " + player.TimesDamaged, "Score: " + player.Score };
            menu = new MenuItem[1];
            menu[0] = new MenuItem("Next", "Next Stage", this.font, new Vector2(220f, 405f), Color.White, Color.Yellow, true);
        }

        public override void Update(ref InputManager accio, ref GameTime gTime)
        {
            base.Update(ref accio, ref gTime);
            if (accio.Accept)
                screenManager.NextScenario(screenManager.GetPlayer());
        }

        public override void Draw(ref SpriteBatch sp)
        {
            base.Draw(ref sp);
            sp.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            for (int i = 0; i < results.Length; i++)
                sp.DrawString(this.font, results[i], new Vector2(220f, 155f + 50f * i), Color.White);
            sp.End();
        }
    }
}
