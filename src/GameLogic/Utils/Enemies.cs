namespace Divine_Justice_Zero.GameLogic.Utils
{
    /// <summary>
    /// Define los enemigos que tendrá el nivel
    /// </summary>
    public struct Enemies
    {
        /// <summary> Defiene la posición en la que aparece el enemigo en Y </summary>
        public int pos;
        /// <summary> Tipo de enemigo que aparece </summary>
        public int enemyType;
        /// <summary> Momento en el nivel en el que aparece el enemigo </summary>
        public int moment;

    }
}
