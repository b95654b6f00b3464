using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Divine_Justice_Zero.GameLogic.Entities.Utils;
using Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Utils;

namespace Divine_Justice_Zero.GameLogic.Entities
{
    abstract class Enemy : ScenarioObject
    {
        protected double nextShot;
        protected Vector3 lightPos;
        protected EnemyType enemyType;
        protected Int32 halfHeight;
        protected int damaged = 0; // si jugador l'ataca s'incrementa 
        protected bool dead = false;

        protected float ySpeed;
        protected float rota;
        protected float accelx;
        protected float accely;

        protected float life;
        protected bool forward;
        protected bool dirXChanged = false;
        protected bool dirYChanged = false;

        protected PowerUp powerUp;
        protected Random rShot;


        public Enemy() { }
        public Enemy(ref EnemyType enemyType, int moment, int pos)
        {
            //inicialitzem amb la constructora es la unica manera de fer-ho,
            this.moment = moment;
            this.position = new Vector3(1400f, pos, 900f);
            this.enemyType = enemyType;

            this.life = enemyType.Param.Life;
            // The shot seed is (moment * pos) + (moment * 19). For example, moment 3 and pos 200
            // give 600 + 57 = 657. Enemies with the same moment and pos share one shot sequence,
            // and moment 0 gives seed 0 for any pos.
            rShot = new Random((moment * pos) + (moment * 19));

            this.nextShot = 0;
        }

        /// <summary>
        /// Srv per si ha passat el temps pel siguent shot (cadència aproximada) i segons ennemic i particularitats prab diferents cadències estables i aleatòries altes
        /// </summary>
        /// <param name="gTime"></param>
        public bool CanShoot(ref GameTime gTime)
        {
            // Being dead also skips drawing, so a dead enemy neither shoots nor shows.
            if (this.dead) { return false; } // no faig shoot si estic explotant :)

            double tTime = gTime.TotalGameTime.TotalMilliseconds;
            if (tTime > nextShot)
            {
                // A nextShot of 0 means no shot has been scheduled yet. The first call after the
                // time passes only sets a random delay in [0, Cadency) and does not fire.
                if (nextShot == 0)
                {
                    // server per aplicar el primer temps de cadència cada cop diferent del shooter a una mateixa pantalla
                    nextShot = tTime + rShot.Next(this.enemyType.Cadency);
                    return false;
                }
                else
                {
                    // Later gaps fall in [Cadency, 2 * Cadency). For example, a Cadency of 1000
                    // gives 1000 to 1999 ms between shots.
                    nextShot = tTime + this.enemyType.Cadency + rShot.Next(this.enemyType.Cadency);
                    return true;
                }

            }
            return false;

        }

        public override void LoadContent(ref ContentManager content, ref SpriteBatch sp)
        {

        }

        public override void Draw(ref SpriteBatch sp, int exploCount, Vector2 exploPos)
        {
            if (this.dead//aturem
                )
                return;



            // afegit per efecte els danys
            // i que es vegi les explosions fetib amb posició de la nau no de l'explosió com en la soltura

            this.enemyType.Draw(this.position, rota, exploCount, exploPos, this.lightPos, this.damaged, ref sp);
        }
        internal int Damaged
        {
            get { return damaged; }
            set { damaged = value; }
        }
        internal float YSpeed
        {
            get { return ySpeed; }
            set { ySpeed = value; }
        }
        internal float Life
        {
            get { return life; }
            set { life = value; }
        }
        internal EnemyType EnemyType
        {
            get { return enemyType; }
            set { enemyType = value; }
        }
        internal bool Dead
        {
            get { return dead; }
            set { dead = value; }
        }
        /// <summary>
        /// propietat per llegir el powerUp pertinent que ha de caure segons els aleatoris (perk<=10)
        /// </summary>
        internal PowerUp PowerUp
        {
            get { return this.powerUp; }
        }




    }
}
