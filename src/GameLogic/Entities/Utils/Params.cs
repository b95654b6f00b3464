namespace Divine_Justice_Zero.GameLogic.Entities.Utils
{
    /// <summary>
    /// Paràmetres de combat d'una entitat (es llegeixen de l'XML de l'escenari)
    /// </summary>
    public class Params
    {
        /// <summary> Vida </summary>
        public int Life;
        /// <summary> Poder de l'atac </summary>
        public int Power;
        /// <summary> Escut actiu (ShieldPlug): rep la meitat del dany </summary>
        public bool Shield;

        public Params() { }

        public Params(int life, int power)
        {
            this.Life = life;
            this.Power = power;
        }

        /// <summary>
        /// Rep dany; la vida no baixa de 0
        /// </summary>
        public void ReceiveDmg(int dmg)
        {
            if (this.Shield)
                dmg /= 2;
            this.Life -= dmg;
            if (this.Life < 0)
                this.Life = 0;
        }
    }
}
