/*
 * Scrolls two side-by-side copies of one background texture leftward and owns two fixed-size
 * arrays of decorations, one for the back layer and one for the front. The constructor sizes the
 * arrays, and addBgDeco must fill every slot before LoadContent, because the load, update and draw
 * loops call each element. Draw paints the background copies and then the back decorations. Front
 * decorations are drawn only through DrawFrontDeco, so the caller decides when they go on top of
 * other layers.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Divine_Justice_Zero.GameLogic.Utils;

namespace Divine_Justice_Zero.GameLogic
{
    public class Background
    {
        private BgDecoration[] decoFront;
        private BgDecoration[] decoBack;

        private Texture2D bgTexture;
        /// <summary>
        /// Two copies of the texture, starting at X 0 and X 2560, so the second follows the first
        /// as both scroll left.
        /// </summary>
        private Vector2[] position;

        private string id;
        private float speed;
        /// <summary>
        /// Counts calls to Update so that the background only moves on every second call.
        /// </summary>
        private int count;
        
        public Background(string id, int dFront, int dBack)
        {
            this.id = id;
            this.speed = 0.5f;
            this.count = 0;
            this.decoFront = new BgDecoration[dFront];
            this.decoBack = new BgDecoration[dBack];

            // The second copy starts 2560 pixels to the right, the same span each copy wraps by in
            // Update.
            this.position = new Vector2[2] { new Vector2(0, 0), new Vector2(2560, 0) };
        }

        /// <summary>
        /// arPos must fall inside the size given to the constructor for that layer. The content id
        /// is the background id plus "decoF" or "decoB" and the slot index, so slot 2 in front of
        /// background "sky" becomes "skydecoF2".
        /// </summary>
        public void addBgDeco(bool isFront, int arPos, Vector2[] dPosition, float dSpeed) {
            if (isFront)
                this.decoFront[arPos] = new BgDecoration(dPosition, dSpeed, this.id + "decoF" + arPos);
            else
                this.decoBack[arPos] = new BgDecoration(dPosition, dSpeed, this.id + "decoB" + arPos);
        }
        public void LoadContent(ref ContentManager content) {

            this.bgTexture = content.Load<Texture2D>("Backgrounds/" + this.id);
            LoadDeco(ref content);
        }

        public void UnloadContent() {
            this.bgTexture = null;
            this.decoBack = null;
            this.decoFront = null;
        }

        public void LoadDeco(ref ContentManager content) {
            for (int i = 0; i < this.decoFront.Length; i++)
            {
                this.decoFront[i].LoadContent(ref content);
            }
            for (int i = 0; i < this.decoBack.Length; i++)
            {
                this.decoBack[i].LoadContent(ref content);
            }
        }

        public void Update() {
            // Post-increment: the first call tests 0 > 0 and leaves count at 1, and the next tests
            // 1 > 0, resets count to 0 and moves. The background therefore moves 0.5 pixels every
            // second call.
            if (this.count++ > 0)
            {
                this.count = 0;
                for (int i = 0; i < 2; i++)
                {
                    // The wrap test runs before the move, so a copy at -2560 jumps to 2560 and
                    // then moves on to 2559.5.
                    if (this.position[i].X <= -2560)
                    {
                        this.position[i].X = 2560;
                    }
                    this.position[i].X -= this.speed;
                }
            }
            for (int i = 0; i < this.decoFront.Length; i++)
            {
                this.decoFront[i].Update();
            }
            for (int i = 0; i < this.decoBack.Length; i++)
            {
                this.decoBack[i].Update();
            }
        }

        public void Draw(ref SpriteBatch sp) {

            for (int i = 0; i < 2; i++)
            {
                // A copy whose left edge is at X 1300 or more is not drawn.
                if (this.position[i].X < 1300)
                    sp.Draw(this.bgTexture, this.position[i], Color.White);
            }
            // Back decorations are painted over the background here, while front decorations wait
            // for DrawFrontDeco.
            DrawBacDeco(ref sp); 
        }

        public void DrawBacDeco(ref SpriteBatch sp)
        {
            for (int i = 0; i < this.decoBack.Length; i++)
            {
                this.decoBack[i].Draw(ref sp);
            }
        }
        public void DrawFrontDeco(ref SpriteBatch sp)
        {
            for (int i = 0; i < this.decoFront.Length; i++)
            {
                this.decoFront[i].Draw(ref sp);
            }
        }
    }
}
