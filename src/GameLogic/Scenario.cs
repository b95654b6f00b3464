using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Divine_Justice_Zero.Sistema;
using Divine_Justice_Zero.GameLogic.Utils;
using Divine_Justice_Zero.GameLogic.Effects;
using Divine_Justice_Zero.GameLogic.Entities;
using Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Utils;

namespace Divine_Justice_Zero.GameLogic
{
    /// <summary>
    /// Escenari (stage): fons, enemics que entren en el seu moment, nau, trets, col·lisions i HUD
    /// </summary>
    class Scenario
    {
        private string id;
        private Player player;
        private bool isPaused;
        /// <summary> Moment de l'escenari: mig segon per CalcMoment </summary>
        private int moment;

        private Background background;
        private ShotType[] shotTypes;
        private EnemyType[] enemyTypes;
        /// <summary> Objectes que encara no han entrat </summary>
        private List<ScenarioObject> waiting;
        /// <summary> Enemics en pantalla </summary>
        private List<Enemy> active;
        private List<PowerUp> powerUps;

        private CollisionManager collisionManager;
        private InterfaceManager interfaceManager;
        private SmokeParticleSystem smoke;
        private ContentManager content;

        public Scenario(string id, Player player)
        {
            this.id = id;
            this.player = player;
            ScenarioLoader loader = ScenarioLoader.Load(StageFile(id));
            this.enemyTypes = loader.enemyTypes;
            this.shotTypes = loader.LoadShotTypes();
            this.waiting = loader.LoadScenarioObject();
            this.active = new List<Enemy>();
            this.powerUps = new List<PowerUp>();
            this.collisionManager = new CollisionManager();
            this.interfaceManager = new InterfaceManager();
            this.smoke = new SmokeParticleSystem();
        }

        /// <summary>
        /// Fitxer de l'stage, a la carpeta del joc sigui quina sigui la carpeta de treball
        /// </summary>
        private static string StageFile(string id)
        {
            return Path.Combine(AppContext.BaseDirectory, "Content", "Stages", id + ".xml");
        }

        public string Id { get { return id; } }
        public bool IsPaused { get { return isPaused; } set { isPaused = value; } }
        public Player Player { get { return player; } }
        public int Moment { get { return moment; } }
        /// <summary> Acabat: sense vida, o tots els objectes han entrat i han marxat </summary>
        public bool IsFinished { get { return player.Param.Life <= 0 || (waiting.Count == 0 && active.Count == 0); } }

        /// <summary>
        /// Carrega el contingut; també en tornar de la pausa (el fons es torna a crear, ja que en descarregar-se perd els decorats)
        /// </summary>
        public void LoadContent(ref ContentManager content, ref SpriteBatch sp)
        {
            this.content = content;
            this.background = ScenarioLoader.Load(StageFile(id)).LoadBackground(id);
            this.background.LoadContent(ref content);
            foreach (ShotType s in this.shotTypes)
                s.LoadContent(ref content, ref sp);
            foreach (EnemyType e in this.enemyTypes)
                e.LoadContent(ref content);
            this.player.LoadContent(ref content, ref sp);
            this.interfaceManager.LoadContent(ref content, ref sp);
            this.smoke.LoadContent(ref content);
        }

        public void UnloadContent()
        {
            if (this.background != null)
                this.background.UnloadContent();
        }

        public void Update(ref InputManager accio, ref GameTime gTime)
        {
            float seconds = (float)gTime.ElapsedGameTime.TotalSeconds;
            this.background.Update();
            this.player.Update(ref accio, seconds);
            foreach (Enemy e in this.active)
            {
                e.Update(seconds);
                if (e.CanShoot(ref gTime))
                    this.shotTypes[e.EnemyType.Shot].AddShot(new Vector3(e.Bounding.Left, e.Position.Y, 0));
            }
            foreach (ShotType s in this.shotTypes)
                s.Update(ref gTime);
            foreach (PowerUp p in this.powerUps)
                p.Update(seconds);
            this.interfaceManager.Update(this.player.Param.Life, this.player.Score, this.player.SpeedPlug, this.player.ShieldPlug);
        }

        /// <summary>
        /// Avança el rellotge de l'escenari
        /// </summary>
        public void CalcMoment()
        {
            this.moment++;
        }

        /// <summary>
        /// Fa entrar els objectes quan arriba el seu moment i treu els morts o sortits de pantalla
        /// </summary>
        public void CheckActiveObj(GameTime gTime)
        {
            for (int i = this.waiting.Count - 1; i >= 0; i--)
            {
                if (this.waiting[i].Moment <= this.moment)
                {
                    this.active.Add((Enemy)this.waiting[i]);
                    this.waiting.RemoveAt(i);
                }
            }
            this.active.RemoveAll(delegate(Enemy e) { return e.Dead || e.Position.X < -100; });
            this.powerUps.RemoveAll(delegate(PowerUp p) { return p.Bound.Right < 0; });
        }

        /// <summary>
        /// Trets del jugador contra els enemics: explosió, punts i power-up
        /// </summary>
        public void CheckPlayerShot()
        {
            foreach (Enemy en in this.active)
            {
                Enemy e = en;
                if (e.Dead)
                    continue;
                collisionManager.PlayerVsEnemy(ref this.player, ref e);
                if (e.Dead)
                {
                    this.smoke.AddParticles(e.Position, 20);
                    this.player.Score += 100;
                    if (e.PowerUp != null)
                    {
                        e.PowerUp.LoadContent(ref this.content, e.Position);
                        this.powerUps.Add(e.PowerUp);
                    }
                }
            }
        }

        /// <summary>
        /// Trets i cossos dels enemics contra el jugador, i power-ups recollits
        /// </summary>
        public void CheckPlayer()
        {
            collisionManager.EnemyVsPlayer(ref this.shotTypes, ref this.player);
            foreach (Enemy e in this.active)
            {
                if (!e.Dead)
                    collisionManager.PlayerVsScenario(ref this.player, e);
            }
            foreach (PowerUp p in this.powerUps.ToArray())
            {
                if (collisionManager.PlayerVsPowerUp(ref this.player, p))
                {
                    if (p.Speed)
                        this.player.SpeedPlug = true;
                    else
                        this.player.ShieldPlug = true;
                    this.powerUps.Remove(p);
                }
            }
        }

        public void ParticleUpdate(ref GameTime gTime)
        {
            float seconds = (float)gTime.ElapsedGameTime.TotalSeconds;
            this.smoke.Update(seconds);
            this.player.ParticleUpdate(seconds);
        }

        /// <summary>
        /// Pinta fons, decorats del darrere, naus, trets, partícules, decorats del davant i HUD
        /// </summary>
        public void Draw(ref SpriteBatch sp)
        {
            sp.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            this.background.Draw(ref sp);
            sp.End();

            sp.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            sp.GraphicsDevice.BlendState = BlendState.Opaque;
            sp.GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;
            this.player.Draw(ref sp);
            foreach (Enemy e in this.active)
                e.Draw(ref sp, 0, Vector2.Zero);

            sp.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            this.player.DrawShots(ref sp);
            foreach (ShotType s in this.shotTypes)
                s.DrawFree(ref sp);
            foreach (PowerUp p in this.powerUps)
                p.Draw(ref sp);
            this.smoke.Draw(ref sp);
            this.background.DrawFrontDeco(ref sp);
            this.interfaceManager.Draw(ref sp);
            sp.End();
        }
    }
}
