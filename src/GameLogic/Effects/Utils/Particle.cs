/*
 * One particle moved by explicit Euler steps: each Update adds acceleration to velocity, then
 * velocity to position, then advances rotation and age by the elapsed seconds. Initialize resets
 * every field, so an instance can be reused. A particle stays Active until its age reaches its
 * lifetime.
 */
using Microsoft.Xna.Framework;

namespace Divine_Justice_Zero.GameLogic.Effects.Utils
{
    /// <summary>
    /// Partícula d'un ParticleSystem
    /// </summary>
    public class Particle
    {
        private Vector2 position;
        private Vector2 velocity;
        private Vector2 acceleration;
        private float lifetime;
        private float timeSinceStart;
        private float scale;
        private float rotation;
        private float rotationSpeed;
        private float accelX;

        public Vector2 Position { get { return position; } }
        public float Rotation { get { return rotation; } }
        public float Scale { get { return scale; } }
        public float Lifetime { get { return lifetime; } }
        public float TimeSinceStart { get { return timeSinceStart; } }
        /// <summary> Acceleració horitzontal afegida (foc dels enemics) </summary>
        public float AccelX { get { return accelX; } set { accelX = value; } }
        /// <summary>
        /// With lifetime 0 the particle is inactive right after Initialize.
        /// </summary>
        public bool Active { get { return timeSinceStart < lifetime; } }

        public void Initialize(Vector2 position, Vector2 velocity, Vector2 acceleration, float lifetime, float scale, float rotationSpeed)
        {
            this.position = position;
            this.velocity = velocity;
            this.acceleration = acceleration;
            this.lifetime = lifetime;
            this.scale = scale;
            this.rotationSpeed = rotationSpeed;
            this.rotation = 0f;
            this.timeSinceStart = 0f;
            // AccelX is cleared so a reused particle loses its earlier horizontal push. Set it
            // after Initialize.
            this.accelX = 0f;
        }

        public void Update(float seconds)
        {
            // Velocity changes before position, so this step's acceleration already moves the
            // particle: from rest with acceleration (0,100) and 0.1 s, velocity becomes (0,10) and
            // position moves 1 px.
            this.velocity += this.acceleration * seconds;
            // AccelX is added on top of the horizontal acceleration rather than replacing it.
            this.velocity.X += this.accelX * seconds;
            this.position += this.velocity * seconds;
            this.rotation += this.rotationSpeed * seconds;
            this.timeSinceStart += seconds;
        }
    }
}
