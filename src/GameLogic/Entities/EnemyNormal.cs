using Microsoft.Xna.Framework;

namespace Divine_Justice_Zero.GameLogic.Entities
{
    /// <summary>
    /// Enemic que avança cap a l'esquerra i va amunt i avall
    /// </summary>
    class EnemyNormal : Enemy
    {
        /// <summary>
        /// perk: tirada de 0 a 59; amb 10 o menys deixa caure un power-up
        /// </summary>
        public EnemyNormal(ref EnemyType enemyType, int moment, int pos, int perk)
            : base(ref enemyType, moment, pos)
        {
            this.ySpeed = (pos % 2 == 0 ? 1 : -1) * enemyType.Speed / 3;
            this.lightPos = new Vector3(640, 0, 2000);
            if (perk <= 10)
                this.powerUp = new PowerUp(perk % 2 == 0);
            UpdateBounding();
        }

        public override void Update(float seconds)
        {
            this.position.X -= this.enemyType.Speed * seconds;
            this.position.Y += this.ySpeed * seconds;
            if ((this.position.Y < 60 && this.ySpeed < 0) || (this.position.Y > 660 && this.ySpeed > 0))
                this.ySpeed = -this.ySpeed;
            this.rota = this.ySpeed / 10;
            if (this.damaged > 0)
                this.damaged--;
            UpdateBounding();
        }

        private void UpdateBounding()
        {
            this.bounding = new Rectangle((int)this.position.X - 40, (int)this.position.Y - 28, 80, 56);
        }
    }
}
