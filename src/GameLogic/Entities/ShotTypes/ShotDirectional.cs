/*
 * Fires shots in pairs from a pool given twice the requested limit: even slots fly one way and odd
 * slots fly the mirrored way. The constructor turns an angle code into X and Y speeds and a draw
 * rotation. DoShot claims the first free even slot and the first free odd slot. UpdateFree moves
 * each pair and frees shots that leave the screen. DrawFree draws even shots rotated by dir and
 * odd shots by -dir, so the two sprites tilt in mirror image.
 */
using Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Utils;
using Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Shots;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Divine_Justice_Zero.GameLogic.Entities.ShotTypes
{
    class ShotDirectional : ShotType
    {
        private float dir;
        private float speedY;

        /// <summary>
        /// Passes twice shotLimit to the base, so the even-index and odd-index loops below together
        /// cover the doubled range.
        /// </summary>
        public ShotDirectional(int id, int shotLimit, int animation, int speed, int dir, int power)
            : base(id, shotLimit * 2, animation, speed, power) {

                // With speed 200: code 45 gives X 100, Y 100 and a 20° rotation; 90 gives X 0, Y
                // 200 and 80°; 135 gives X -100, Y 100 and 135°. Any other code leaves Speed
                // unchanged, speedY at 0 and dir at 0.
                switch (dir)
                {
                    case 45:
                        this.speedY = (this.Speed / 2);
                        this.Speed /= 2;
                        this.dir = MathHelper.ToRadians(20.0f);
                        break;
                    case 90:
                        this.speedY = Speed;
                        this.Speed = 0;
                        this.dir = MathHelper.ToRadians(80.0f);
                        break;
                    case 135:
                        this.speedY = (this.Speed / 2);
                        this.Speed = -(this.Speed / 2);
                        this.dir = MathHelper.ToRadians(135.0f);
                        break;
                }
        }

        public override void LoadContent(ref ContentManager content, ref SpriteBatch sp)
        {
            base.LoadContent(ref content, ref sp);
        }

        public override void DoShot(Vector3 position)
        {
            // Each loop stops at its first free slot. If one half has no free slot, only the other
            // shot of the pair is launched.
            for (int it = 0; it < this.shotLimit; it += 2)
            {
                if (this.shot[it].isFree)
                {
                    this.shot[it].bounding.X = (int)position.X;
                    this.shot[it].bounding.Y = (int)position.Y;
                    this.shot[it].isFree = false;
                    break;
                }
            }

            for (int it = 1; it < this.shotLimit; it += 2)
            {
                if (this.shot[it].isFree)
                {
                    this.shot[it].bounding.X = (int)position.X;
                    this.shot[it].bounding.Y = (int)position.Y;
                    this.shot[it].isFree = false;
                    break;
                }
            }
        }

        public override void UpdateFree(float seconds)
        {
            
            // Offsets are truncated to whole pixels each frame, so X speed 100 at 0.016 seconds
            // moves 1.6, applied as 1 pixel.
            float dif = this.Speed * seconds;
            float dif2 = this.speedY * seconds;

            for (int i = 0; i < this.shotLimit; i += 2)
            {
                // Pairs the odd slot with its even partner. The doubled limit keeps the range
                // even, so j stays in bounds.
                int j = i + 1;
                if (!this.shot[i].isFree)
                {  
                    this.shot[i].bounding.X += (int)(dif);
                    this.shot[i].bounding.Y += (int)(dif2);

                    // Even shots are freed once they pass X 1280 or leave the Y range 0–720. Their
                    // left edge is not checked.
                    if (this.shot[i].bounding.X >= 1280 || this.shot[i].bounding.Y > 720 || this.shot[i].bounding.Y < 0)
                    {
                        this.shot[i].isFree = true;
                    }
                }

                if (!this.shot[j].isFree)
                {
                    // dir is 0 only when the constructor matched no angle code. The odd shot then
                    // mirrors horizontally and flies left instead of mirroring vertically.
                    if (this.dir == 0)
                    {
                        this.shot[j].bounding.X -= (int)(dif);
                    }
                    else
                    {
                        this.shot[j].bounding.X += (int)(dif);
                        // Otherwise the odd shot keeps the same X motion and reverses Y, mirroring
                        // the even shot about the horizontal.
                        this.shot[j].bounding.Y -= (int)(dif2);
                    }

                    if (this.shot[j].bounding.X >= 1280 || this.shot[j].bounding.Y > 720 || this.shot[j].bounding.Y < 0 || this.shot[j].bounding.X < 0)
                    {
                        this.shot[j].isFree = true;
                    }
                }
            }
        }

        public override void DrawFree(ref SpriteBatch sp)
        {
            for (int i = 0; i < this.shotLimit; i += 2)
            {
                if (!this.shot[i].isFree)
                {  
                    // Rotates about the rectangle's top-left corner (Vector2.Zero) at layer depth
                    // 1.
                    sp.Draw(this.texture[0], this.shot[i].bounding, null, this.color, this.dir, Vector2.Zero, SpriteEffects.None, 1.0f);
                }
                if (!this.shot[i + 1].isFree)
                {
                    // The negated angle tilts the sprite to match the opposite vertical direction.
                    sp.Draw(this.texture[0], this.shot[i + 1].bounding, null, this.color, -this.dir, Vector2.Zero, SpriteEffects.None, 1.0f);
                }
            }
        }
    }
}
