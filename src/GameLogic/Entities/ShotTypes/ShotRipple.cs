/*
 * Ripple shots that move right and grow until they reach a size limit. LoadContent records the
 * texture's size as a template rectangle. DoShot copies that template into the first free slot at
 * the firing point with scale 1. UpdateFree raises the slot's scale and recomputes its size from
 * the template, then moves it right and frees it past X 1280. DrawFree stretches the texture to
 * each active rectangle.
 */
using Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Utils;
using Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Shots;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Divine_Justice_Zero.GameLogic.Entities.ShotTypes
{
    class ShotRipple : ShotType
    {
        private float scaleFactor;
        private float scaleLimit;
        private float[] scale;
        /// <summary>
        /// A template with the texture's unscaled size. It is set in LoadContent, so DoShot must
        /// not run before loading.
        /// </summary>
        private Rectangle bounding;

        public ShotRipple(int id, int shotLimit, int animation, int speed, float scaleFactor, float scaleLimit, int power)
            : base(id, shotLimit, animation, speed, power) {
                this.scaleFactor = scaleFactor;
                this.scaleLimit = scaleLimit;
                this.scale = new float[shotLimit];
        }

        public override void LoadContent(ref ContentManager content, ref SpriteBatch sp)
        {
            base.LoadContent(ref content, ref sp);
            // texture[0] is filled by the base LoadContent, so the base call must come first.
            this.bounding = new Rectangle(0, 0, this.texture[0].Width, this.texture[0].Height);
        } 

        public override void DoShot(Vector3 position)
        {
            for (int i = 0; i < this.shot.Count; ++i)
            {
                if (this.shot[i].isFree)
                {
                    // Copying the template restores the unscaled size, which a previous flight of
                    // this slot had enlarged.
                    this.shot[i].bounding = this.bounding;
                    this.shot[i].bounding.X = (int)position.X;
                    this.shot[i].bounding.Y = (int)position.Y;
                    this.shot[i].isFree = false;
                    this.scale[i] = 1.0f;
                    break;
                }
            }
        }

        public override void UpdateFree(float seconds)
        {
            float dif = this.Speed * seconds;
            for (int i = 0; i < this.shotLimit; i++)
            {
                if (!this.shot[i].isFree)
                {
                    // The limit is tested before adding, so the scale can overshoot by one step.
                    // With factor 0.3 and limit 2 it goes 1.0, 1.3, 1.6, 1.9, 2.2 and then stops.
                    if (this.scale[i] < this.scaleLimit)
                    {
                        this.scale[i] += this.scaleFactor;
                        // The size is recomputed from the template rather than compounded.
                        // Position is unchanged, so the ripple grows down and to the right from
                        // its top-left corner.
                        this.shot[i].bounding.Height = (int)(this.bounding.Height * this.scale[i]);
                        this.shot[i].bounding.Width = (int)(this.bounding.Width * this.scale[i]);
                    }

                    this.shot[i].bounding.X += (int)(dif);

                    // Only the right edge frees a ripple.
                    if (this.shot[i].bounding.X >= 1280)
                    {
                        this.shot[i].isFree = true;
                    }
                }
            }
        }

        public override void DrawFree(ref SpriteBatch sp)
        {
            for (int i = 0; i < this.shotLimit; i++)
            {
                if (!this.shot[i].isFree)
                {
                    sp.Draw(this.texture[0], this.shot[i].bounding, null, this.color);
                }
            }
        }
    }
}
