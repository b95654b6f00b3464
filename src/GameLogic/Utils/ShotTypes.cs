namespace Divine_Justice_Zero.GameLogic.Utils
{
    /// <summary>
    /// Estructura que define los tipos de disparo
    /// </summary>
    public struct ShotTypes
    {
        /// <summary> Identificador de tipo de disparo </summary>
        public int id;
        /// <summary> Máximo de disparos fuera de pantalla </summary>
        public int shotLimit;
        /// <summary> Animación del disparo </summary>
        public int animation;
        /// <summary> Velocidad del disparo </summary>
        public int speed;
        /// <summary> Poder del disparo (daño a la salud del enemigo) </summary>
        public int power;
    }
}
