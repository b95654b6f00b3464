/*
 * Missile shots that first drift sideways and then speed up along X. DoShot claims the first free
 * slot and resets that slot's accel value. UpdateFree grows accel by 0.2 per frame, which raises
 * the forward step and shrinks the sideways step until the drift stops. The direction of the drift
 * depends on whether the slot index is even or odd. A separate Update(GameTime) moves every shot
 * left by Speed and removes expired or free shots from the list itself.
 */
using System.Collections.Generic;
using System.Linq;
using Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Utils;
using Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Shots;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Divine_Justice_Zero.GameLogic.Entities.ShotTypes
{
    class ShotMisil : ShotType
    {
        /// <summary>
        /// A per-slot value, indexed like the shot list, that grows by 0.2 every UpdateFree call
        /// while the shot is in flight.
        /// </summary>
        private float[] accel;

        public ShotMisil(int id, int shotLimit, int speed, int power)
            : base(id, shotLimit, 1, speed, power) {

                this.accel = new float[shotLimit];
        }

        public override void DoShot(Vector3 position)
        {
            for (int i = 0; i < this.shot.Count; ++i)
            {
                if (this.shot[i].isFree)
                {
                    // Resetting accel gives a reused slot the full sideways drift and the slow
                    // start again.
                    this.accel[i] = 0.0f;
                    this.shot[i].bounding.X = (int)position.X;
                    this.shot[i].bounding.Y = (int)position.Y;
                    this.shot[i].isFree = false;
                    break;
                }
            }
        }

        public virtual void Update(ref GameTime gTime) {
            // Walks a copy so that removing entries from the list does not shift the indices being
            // looped over.
            Shot[] s = this.shot.ToArray();
            for (int i = 0; i < s.Length; i++)
            {
                // Moves by Speed per call, regardless of elapsed time.
                s[i].bounding.X -= this.Speed;
                if (s[i].bounding.X <= -20 || s[i].isFree)
                {
                    shot.Remove(s[i]);
                    s[i] = null;
                }
            }
        }

        public override void UpdateFree(float seconds)
        {
            // swap flips for every slot, free or not, so even slots always drift up (Y decreases)
            // and odd slots always drift down.
            bool swap = false;
            float dif = this.Speed * seconds;
            for (int i = 0; i < this.shotLimit; i++)
            {
                if (!this.shot[i].isFree)
                {
                    // With dif 4.8, the first frame moves X by (int)(4.8 - 9) = -4, and the X step
                    // turns positive once accel passes 4.2, after 22 frames.
                    this.shot[i].bounding.X += (int)(dif + accel[i] - 9);

                    // The sideways drift stops once accel reaches Speed or exceeds the frame's
                    // dif.
                    if (this.accel[i] < Speed && dif - accel[i] > 0) {
                        if (swap)
                        {
                            this.shot[i].bounding.Y += (int)(dif - accel[i]);
                            
                        }
                        else
                        {
                            this.shot[i].bounding.Y -= (int)(dif - accel[i]);
                            
                        }
                    }
                    this.accel[i] += 0.2f;

                    if (this.shot[i].bounding.X >= 1280 || this.shot[i].bounding.Y > 720 || this.shot[i].bounding.Y < 0)
                    {
                        this.shot[i].isFree = true;
                    }
                }
                swap = !swap;
            }
        }

        public override void DrawFree(ref SpriteBatch sp)
        {
            for (int i = 0; i < this.shotLimit; i++)
            {
                if (!this.shot[i].isFree)
                {

                    // The texture is stretched to the shot's rectangle.
                    sp.Draw(this.texture[0], this.shot[i].bounding, this.color);
                }
            }
        }
    }
}
