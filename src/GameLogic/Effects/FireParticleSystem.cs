/*
 * Sets up a particle emitter whose look and placement depend on an id and on whether it belongs to
 * the player. The constructor fixes the scale, spawn offset, texture name, lifetime range and pool
 * size, and non-player emitters get mirrored offsets and a larger pool. Both AddParticles
 * overloads shift the given position by the offset and take particles from the free queue.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Divine_Justice_Zero.GameLogic.Effects.Utils;

namespace Divine_Justice_Zero.GameLogic.Effects
{
    class FireParticleSystem : ParticleSystem
    {
        float offsetX;
        float offsetY;
        bool isPlayer;

        public FireParticleSystem(int id, bool isPlayer) : base()
        {
            this.isPlayer = isPlayer;
            minScale = 0.05f;
            maxScale = 0.1f;
            minAcceleration = 0;
            maxAcceleration = 0;
            minInitialSpeed = 0;
            maxInitialSpeed = 0;

            // Only id 1 changes the scale range, to 0.2–0.3, and ids not listed spawn with no
            // offset.
            switch (id)
            {
                case 0:
                    offsetX = -64;
                    offsetY = 5;
                    break;
                case 1:
                    minScale = 0.2f;
                    maxScale = 0.3f;
                    offsetX = -50;
                    offsetY = -10;
                    break;
                case 2:
                    offsetX = -30;
                    offsetY = -10;
                    break;
                case 3:
                    offsetX = -27;
                    offsetY = 7;
                    break;
                case 4:
                    offsetX = -10;
                    offsetY = 0;
                    break;
                case 5:
                    offsetX = -50;
                    offsetY = 0;
                    break;
                default:
                    offsetX = 0;
                    offsetY = 0;
                    break;
            }
            textureFilename = "burstParticle" + id;
            if (!isPlayer)
            {
                maxNumParticles = 300;
                // Non-player offsets are halved and negated, then X is shifted by 30. For id 0, X
                // becomes -64 / -2 + 30 = 62 and Y becomes 5 / -2 = -2.5.
                offsetX /= -2; offsetY /= -2;
                offsetX += 30;
                minLifetime = 0.05f;
                maxLifetime = 0.15f;
            }
            else
            {
                minLifetime = 0.05f;
                maxLifetime = 0.1f;
                maxNumParticles = 40;
            }
        }
        public override void AddParticles(Vector3 where, int num)
        {
            where.X += offsetX;
            where.Y += offsetY;
            for (int i = 0; i < num; i++)
            {

                // When the free queue runs out, the remaining requests are skipped, so fewer than
                // num particles may appear.
                if (freeParticles.Count > 0)
                {

                    Particle p = freeParticles.Dequeue();
                    InitializeParticle(p, where);
                }
            }
        }
        public override void AddParticles(Vector3 where) //Disparo normal
        {
            where.X += offsetX;
            where.Y += offsetY;
            if (freeParticles.Count > 0)
            {
                Particle p = freeParticles.Dequeue();
                InitializeParticle(p, where);
            }
        }
        protected override void InitializeParticle(Particle p, Vector3 pos)
        {
            base.InitializeParticle(p, pos);
            if (!isPlayer && p!=null)
            {
                // This is set after the base call, so it is the final value for non-player
                // particles; player particles keep whatever the base assigned.
                p.AccelX = 200;
            }
        }
    }
}
