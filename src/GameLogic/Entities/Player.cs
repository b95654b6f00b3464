/*
 * Player ship. Each Update moves it from input at 300 px/s (600 with the speed plug), clamps it to
 * the screen, and fires the main shot type or the addon while the shared reload timer allows. The
 * faction id picks the shot pattern and names the model asset. Reset restores life, position,
 * counters and plugs, and frees every pooled shot for a new stage. LoadContent must run before
 * drawing. Engine-fire particles advance through ParticleUpdate, and shots plus fire are drawn by
 * DrawShots inside an open SpriteBatch, separately from the 3D model.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Divine_Justice_Zero.GameLogic.Effects;
using Divine_Justice_Zero.GameLogic.Entities.Utils;
using Divine_Justice_Zero.GameLogic.Entities.ShotTypes;
using Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Utils;
using Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Shots;

namespace Divine_Justice_Zero.GameLogic.Entities
{
    /// <summary>
    /// Nau del jugador: es mou amb l'stick o les fletxes, dispara amb A o l'espai i l'addon amb un gatell
    /// </summary>
    class Player : Model3D
    {
        /// <summary> Segons entre trets </summary>
        private const float reloadTime = 0.15f;

        private Faction faction;
        private Params param;
        private Vector3 position;
        private Rectangle bounding;
        private ShotType shots;
        private Addon addon;
        private FireParticleSystem fire;
        private float reload;
        private int shotsHit, timesDamaged, damaged, score;
        private bool speedPlug;

        public Player(string name, Faction faction)
        {
            this.faction = faction;
            // Life 199 matches the value Reset restores.
            this.param = new Params(199, 10);
            switch (faction.Id)
            {
                case 1:
                case 4:
                    this.shots = new ShotDirectional(faction.Id, faction.NShots, 1, 900, faction.Id == 1 ? 45 : 135, 10);
                    break;
                case 2:
                case 5:
                    this.shots = new ShotRipple(faction.Id, faction.NShots, 1, 700, 0.05f, 2f, 10);
                    break;
                default:
                    this.shots = new ShotNormal(faction.Id, faction.NShots, 1, 900, 10);
                    break;
            }
            this.addon = new Addon(faction.Id);
            this.fire = new FireParticleSystem(faction.Id, true);
            Reset();
        }

        public Faction Faction { get { return faction; } }
        public Params Param { get { return param; } }
        public Rectangle Bounding { get { return bounding; } }
        public Vector3 Position { get { return position; } }
        public ShotType Shots { get { return shots; } }
        public Addon GetAddon { get { return addon; } }
        public int ShotsHit { get { return shotsHit; } set { shotsHit = value; } }
        public int TimesDamaged { get { return timesDamaged; } set { timesDamaged = value; } }
        public int Damaged { get { return damaged; } set { damaged = value; } }
        public int Score { get { return score; } set { score = value; } }
        public bool SpeedPlug { get { return speedPlug; } set { speedPlug = value; } }
        /// <summary>
        /// The shield plug lives in Params.Shield, so turning it on halves incoming damage in
        /// ReceiveDmg.
        /// </summary>
        public bool ShieldPlug { get { return param.Shield; } set { param.Shield = value; } }

        /// <summary>
        /// Nau nova per a l'stage: vida plena, al lloc de sortida, sense trets ni plugs
        /// </summary>
        public void Reset()
        {
            this.param.Life = 199;
            // The ship starts at x 200, halfway down the 720 px screen; z 900 is the depth passed
            // to the model drawing.
            this.position = new Vector3(200, 360, 900);
            this.shotsHit = this.timesDamaged = this.damaged = 0;
            this.speedPlug = this.param.Shield = false;
            // Freeing the pooled shots stops leftovers from the previous stage from being updated
            // or drawn.
            foreach (Shot s in this.shots.Shot)
                s.isFree = true;
            foreach (Shot s in this.addon.GetShot().Shot)
                s.isFree = true;
            UpdateBounding();
        }

        public void LoadContent(ref ContentManager content, ref SpriteBatch sp)
        {
            LoadModel(ref content, "Player" + this.faction.Id);
            this.shots.LoadContent(ref content, ref sp);
            this.addon.LoadContent(ref content, ref sp);
            this.fire.LoadContent(ref content);
        }

        public void Update(ref InputManager accio, float seconds)
        {
            // Movement scales with elapsed time: at 1/60 s a step is 5 px, or 10 with the speed
            // plug. Diagonal input moves both axes by the full step.
            float move = (this.speedPlug ? 600 : 300) * seconds;
            if (accio.UpPressed) this.position.Y -= move;
            if (accio.DownPressed) this.position.Y += move;
            if (accio.LeftPressed) this.position.X -= move;
            if (accio.RightPressed) this.position.X += move;
            // The X range 48..1232 keeps the 96 px wide bounding box inside the 1280 px screen,
            // and Y 20..700 does the same for its 40 px height on 720.
            this.position.X = MathHelper.Clamp(this.position.X, 48, 1232);
            this.position.Y = MathHelper.Clamp(this.position.Y, 20, 700);
            UpdateBounding();

            // Reload keeps dropping below zero while nothing fires, so the next press shoots at
            // once. The main shot and the addon share the timer, so both can fire in the same
            // frame, each setting it back to 0.15 s.
            this.reload -= seconds;
            if (this.reload <= 0)
            {
                // The muzzle sits at the front edge of the bounding box (X+48), 4 px above centre.
                Vector3 gun = new Vector3(this.position.X + 48, this.position.Y - 4, 0);
                if (accio.AcceptPressed)
                {
                    this.shots.DoShot(gun);
                    this.reload = reloadTime;
                }
                if (accio.LeftTrigger || accio.RightTrigger)
                {
                    this.addon.DoShot(gun);
                    this.reload = reloadTime;
                }
            }
            // Shots and the addon advance every frame, whether or not the reload gate is open.
            this.shots.UpdateFree(seconds);
            this.addon.Update(seconds);
            this.fire.AddParticles(this.position);
            // Damaged counts down by one per Update call, so per frame rather than per second, and
            // stops at 0. It is passed to DrawModel3D.
            if (this.damaged > 0)
                this.damaged--;
        }

        public void ParticleUpdate(float seconds)
        {
            this.fire.Update(seconds);
        }

        public void Draw(ref SpriteBatch sp)
        {
            // The model is drawn with a fixed light at (640,0,2000), no explosion and no rotation.
            DrawModel3D(0, Vector2.Zero, this.position, new Vector3(640, 0, 2000), 0f, 0f, this.damaged, ref sp);
        }

        /// <summary>
        /// Trets, addon i foc del motor (dins d'un SpriteBatch obert)
        /// </summary>
        public void DrawShots(ref SpriteBatch sp)
        {
            this.shots.DrawFree(ref sp);
            this.addon.Draw(ref sp);
            this.fire.Draw(ref sp);
        }

        private void UpdateBounding()
        {
            // The 96x40 hit box is centred on position.
            this.bounding = new Rectangle((int)this.position.X - 48, (int)this.position.Y - 20, 96, 40);
        }
    }
}
