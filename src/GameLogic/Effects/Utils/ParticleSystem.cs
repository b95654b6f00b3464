/*
 * Base for pooled 2D particle effects. Subclass constructors set the texture name and the min/max
 * ranges, then LoadContent builds a fixed array of maxNumParticles particles and a queue of the
 * idle ones, and loads the texture from "Particles/". LoadContent must run before anything else,
 * since it creates the array, the queue and the random source. AddParticles takes idle particles
 * from the queue and gives them random motion. Update advances the active particles and returns
 * finished ones to the queue. Draw fades each particle in and out and grows it over its lifetime.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Divine_Justice_Zero.GameLogic.Effects.Utils
{
    public abstract class ParticleSystem
    {
        public const int AlphaBlendDrawOrder = 100;
        public const int AdditiveDrawOrder = 200;

        private Texture2D texture;
        private Vector2 origin;

        protected Random randomPart;

        private Particle[] particles;
        /// <summary>
        /// Holds particles from the particles array that are waiting to be reused.
        /// </summary>
        protected Queue<Particle> freeParticles;

        protected string textureFilename;
        protected int maxNumParticles;

        protected float minInitialSpeed;
        protected float maxInitialSpeed;
        protected float minAcceleration;
        protected float maxAcceleration;
        protected float minRotationSpeed;
        protected float maxRotationSpeed;
        protected float minLifetime;
        protected float maxLifetime;
        protected float minScale;
        protected float maxScale;

        /// <summary>
        /// Reads the queue, so it only works after LoadContent has created it.
        /// </summary>
        public int FreeParticleCount { get { return this.freeParticles.Count; } }

        protected ParticleSystem() { }

        public void LoadContent(ref ContentManager content)
        {
            // The pool size is read here, so subclass constructors must set maxNumParticles before
            // LoadContent runs.
            this.particles = new Particle[maxNumParticles];
            this.freeParticles = new Queue<Particle>(maxNumParticles);
            for (int i = 0; i < this.particles.Length; ++i)
            {
                this.particles[i] = new Particle();
                this.freeParticles.Enqueue(this.particles[i]);
            }
            this.randomPart = new Random();
            this.texture = content.Load<Texture2D>("Particles/" + this.textureFilename);
            // The origin is the texture centre, so rotation and scaling pivot on the particle
            // position. Integer division means a 33-pixel-wide texture gives X 16.
            this.origin.X= this.texture.Width/2;
            this.origin.Y = this.texture.Height / 2;
        }

        /// <summary>
        /// Add one particle to the system
        /// </summary>
        public virtual void AddParticles(Vector3 where)
        {
            // When the pool is empty the request is dropped.
            if (this.freeParticles.Count > 0)
            {
                Particle particle = this.freeParticles.Dequeue();
                InitializeParticle(particle, where);
            }
        }

        public virtual void AddParticles(Vector3 where, int num)
        {
            // Each iteration takes one free particle if any remain, so asking for 10 with 3 free
            // spawns 3 and drops the rest.
            for (int i = 0; i < num; i++)
            {
                if (this.freeParticles.Count > 0)
                {
                    Particle particle = this.freeParticles.Dequeue();
                    InitializeParticle(particle, where);
                }
            }
        }

        protected virtual void InitializeParticle(Particle p, Vector3 pos)
        {
            Vector2 direction = this.PickRandomDirection();
            // The Z component of the spawn point is ignored.
            Vector2 position = new Vector2(pos.X, pos.Y);
            // Velocity and acceleration are both scaled from the same unit direction, so a
            // particle keeps its heading and only its speed changes.
            float speed = this.RandomBetween(this.minInitialSpeed, this.maxInitialSpeed);
            float acceleration = this.RandomBetween(this.minAcceleration, this.maxAcceleration);
            float lifetime = this.RandomBetween(this.minLifetime, this.maxLifetime);
            float scale = this.RandomBetween(this.minScale, this.maxScale);
            float rotationSpeed = this.RandomBetween(this.minRotationSpeed, this.maxRotationSpeed);

            // The random values are drawn even when p is null and then discarded.
            if (p != null)
            {
                // add particle to the screen
                p.Initialize(
                    position,           // position
                    speed * direction,  // velocity
                    acceleration * direction, // acceleration
                    lifetime,           // lifetime
                    scale,               // scale
                    rotationSpeed       // rotation speed
                    );
            }
        }

        protected float RandomBetween(float min, float max)
        {
            // NextDouble returns a value in [0, 1), so the result lies in [min, max). When min
            // equals max the result is min.
            return min + (float)this.randomPart.NextDouble() * (max - min);
        }

        protected virtual Vector2 PickRandomDirection()
        {
            // pick a random direction vector
            float angle = this.RandomBetween(0, MathHelper.TwoPi);
            // Turns the angle into a unit-length direction vector.
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }

        public void Update(float seconds)
        {
            foreach (var particle in this.particles)
            {
                if (particle.Active)
                {
                    particle.Update(seconds);
                    // Active is checked again after Update, so a particle whose lifetime ran out
                    // during this frame goes back to the queue once.
                    if (!particle.Active)
                    {
                        //if it's not active, it has now finished, so put it back in the queue
                        this.freeParticles.Enqueue(particle);
                    }
                }
            }
        }

        public void Draw(ref SpriteBatch sp)
        {
            
            foreach (var particle in this.particles)
            {
                if (particle.Active)
                {
                    // The fraction of the lifetime that has passed. At 0.25 the fade below gives 4
                    // * 0.25 * 0.75 = 0.75 opacity.
                    float normalizedLifetime = particle.TimeSinceStart / particle.Lifetime;
                    // simple parabola fade-in/fade-out effect for particles:
                    // 1 at normalizedLifetime = 0.5, 0 at the start and the end
                    float alpha = 4 * normalizedLifetime * (1 - normalizedLifetime);
                    // particle color fades to alpha
                    Color color = Color.White *alpha;

                    // The drawn size grows from 75% to 100% of the particle's scale, so a 0.4
                    // scale at mid-life draws at 0.4 * 0.875 = 0.35.
                    float scale = particle.Scale * (.75f + .25f * normalizedLifetime);

                    // A null source rectangle draws the whole texture, rotated and scaled about
                    // the centre origin.
                    sp.Draw(texture, particle.Position, null, color, particle.Rotation, origin, scale, SpriteEffects.None, 0f);
                }
            }
        }
    }
}
