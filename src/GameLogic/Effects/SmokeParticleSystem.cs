/*
 * Configures the base particle system for smoke: the "smoke" texture, speeds of 20–60,
 * acceleration of 0–20, lifetimes of 0.4–0.75 seconds, scales of 0.3–0.5 and a pool of 150. The
 * rotation speed range stays at zero.
 */
using Divine_Justice_Zero.GameLogic.Effects.Utils;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Divine_Justice_Zero.GameLogic.Effects
{
    class SmokeParticleSystem : ParticleSystem
    {
        public SmokeParticleSystem():base() {
            textureFilename = "smoke";
            minInitialSpeed = 20;
            maxInitialSpeed = 60;
            minAcceleration = 0;
            maxAcceleration = 20;
            minLifetime = .4f;
            maxLifetime = .75f;
            minScale = .3f;
            maxScale = .5f;
            maxNumParticles = 150;
        }
    }
}
