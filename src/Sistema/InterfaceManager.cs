/*
 * Draws the HUD: a life bar of 10-pixel segments, a ten-digit score and two on/off plug icons.
 * Update turns health, score and flags into draw state. LoadContent loads the textures and lays
 * out the segment and digit rectangles. Draw combines the two. The constructor calls Update with
 * 199 health, so draw state exists before the first game update.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Divine_Justice_Zero.Sistema
{
    class InterfaceManager
    {
        private Texture2D[] lifeTxts, alertTxts, scoreTxts, shieldPlug, speedPlug;
        private Texture2D scoreHud, statusHud;
        private Vector2 scHudPos, stHudPos, scorePos;
        private Color hudColor, barColor;
        private SpriteFont font;
        /// <summary>
        /// hpTrail is the width in pixels of the partial last segment, and lastLifeBar is the index
        /// of that segment.
        /// </summary>
        private int hpTrail, lastLifeBar, nShieldPlug, nSpeedPlug;
        private int[] score;
        private Rectangle[] lifeBarRects, scoreRects;
        private Rectangle lastLifeBarRect;

        public InterfaceManager() {
            this.scHudPos = new Vector2(800, 50);
            this.stHudPos = new Vector2(101, 71);
            this.scorePos = new Vector2(1030, 90);
            this.barColor = new Color(0, 255, 0, 255); //Cor barras de vida
            this.hudColor = new Color(255, 255, 255, 140); //Cor scorehud, statushud

            // Nineteen segments: health 199 gives last index 18, the highest that fits these
            // arrays.
            this.lifeTxts = new Texture2D[19];
            this.lifeBarRects = new Rectangle[19];
            this.scoreRects = new Rectangle[10];
            this.scoreTxts = new Texture2D[10];
            this.score = new int[10];
            this.alertTxts = new Texture2D[3];

            // Starts with 199 health, a score of 0 and both plugs off.
            this.Update(199, 0, false, false);
        }

        public void LoadContent(ref ContentManager content, ref SpriteBatch sp) {
            this.font = content.Load<SpriteFont>("Fonts/FontS");
            this.scoreHud = content.Load<Texture2D>("Interface/ScoreHud");
            this.statusHud = content.Load<Texture2D>("Interface/StatusHud");
            shieldPlug = new Texture2D[2];
            speedPlug = new Texture2D[2];

            shieldPlug[0] = content.Load<Texture2D>("Interface/ShieldPlugN");
            shieldPlug[1] = content.Load<Texture2D>("Interface/ShieldPlug");

            speedPlug[0] = content.Load<Texture2D>("Interface/SpeedPlugN");
            speedPlug[1] = content.Load<Texture2D>("Interface/SpeedPlug");

            for (int i = 0; i < 3; i++)
            {
                this.alertTxts[i] = content.Load<Texture2D>("Interface/Alert" + i);
            }

            //Prepara score
            this.scoreRects[0] = new Rectangle(1110, 98, 15, 34);
            this.scoreTxts[0] = content.Load<Texture2D>("Interface/Score0");
            for (int i = 1; i < 10; i++)
            {
                this.scoreTxts[i] = content.Load<Texture2D>("Interface/Score" + i);
                // Each digit further left is narrower, shorter and one pixel higher. i=1 gives X
                // 1095, width 15, Y 97, height 33; i=2 gives X 1081, width 14; i=9 gives width 11.
                this.scoreRects[i] = new Rectangle(this.scoreRects[i - 1].X - (15 - (int)(i * 0.5f)), (98) - i, (15 - (int)(i * 0.5f)), (34) - i);
            }

            //Prepara vida
            for (int i = 0; i < 19; i++)
            {
                this.lifeTxts[i] = content.Load<Texture2D>("Interface/Life" + i);
                // Segment i sits at X 110 + 10i, so segment 18 starts at X 290.
                this.lifeBarRects[i] = new Rectangle(110 + i * 10, 85, 10, 34);
            }
        }

        public void Update(int health, int playerScore, bool bSpeedPlug, bool bShieldPlug) {
            // Health 137 gives hpTrail 7 and lastLifeBar 12. Draw then fills segments 0–11 and a
            // 7-pixel piece at X 230.
            this.hpTrail = health % 10;
            this.lastLifeBar = health / 10 - 1; //Ultima barra a ser desenhada

            // Health below 10 is clamped to index 0, so health 5 draws a 5-pixel piece at X 110.
            if (this.lastLifeBar < 0)
            {
                this.lastLifeBar = 0;
            }

            this.lastLifeBarRect = new Rectangle(110 + this.lastLifeBar * 10, 85, this.hpTrail, 34);

            // Splits the score into its ten lowest decimal digits with score[0] as the ones digit.
            // Higher digits are dropped.
            for (int i = 0; i < 10; i++)
            {
                this.score[i] = playerScore % 10;
                playerScore = playerScore / 10;
            }

            // Indexes the two-texture plug arrays, where 0 is the "N" texture.
            this.nSpeedPlug = bSpeedPlug ? 1 : 0;
            this.nShieldPlug = bShieldPlug ? 1 : 0;
        }

        public void Draw(ref SpriteBatch sp) {
            // Below index 3 (health under 40), the bar is drawn in red using the three alert
            // textures, so indices stay within 0–2.
            int lifeBarDir = this.lastLifeBar;

            //Life
            if (lifeBarDir < 3)
            {
                for (int i = 0; i < lifeBarDir; i++)
                {
                    sp.Draw(this.alertTxts[i], this.lifeBarRects[i], Color.Red);
                }
                // The partial piece uses the texture at its own index, stretched to hpTrail
                // pixels.
                sp.Draw(this.alertTxts[lifeBarDir], this.lastLifeBarRect, Color.Red);
            }
            else
            {
                for (int i = 0; i < lifeBarDir; i++)
                {
                    sp.Draw(this.lifeTxts[i], this.lifeBarRects[i], this.barColor);
                }
                sp.Draw(this.lifeTxts[lifeBarDir], this.lastLifeBarRect, this.barColor);
            }

            //ScoreHud
            sp.Draw(this.scoreHud, this.scHudPos, this.hudColor);
            // score[0] goes in the rightmost rectangle, and each digit's value picks its texture.
            for (int i = 0; i < 10; i++)
            {
                sp.Draw(scoreTxts[score[i]], this.scoreRects[i], hudColor);
            }

            //StatusHud
            sp.Draw(this.statusHud, this.stHudPos, this.hudColor);
            // Each plug icon shows texture 1 when its flag was true in the last Update.
            sp.Draw(this.shieldPlug[nShieldPlug], new Vector2(100, 560), this.hudColor);
            sp.Draw(this.speedPlug[nSpeedPlug], new Vector2(100, 610), this.hudColor);


        }

    }
}
