namespace Divine_Justice_Zero.GameLogic.Utils
{
    /// <summary>
    /// Estructura que gestiona los decoradores de fondo de pantalla
    /// </summary>
    public struct BgDeco
    {
        /// <summary> Indica si el decorado esta fijo en el fondo </summary>
        public bool bgStick;
        /// <summary> Posición X </summary>
        public int posx;
        /// <summary> Posición Y </summary>
        public int posy;
        /// <summary> Velocidad en la que se mueve el decorado </summary>
        public float speed;
        /// <summary> Indica si el decorado es de capa adelantada </summary>
        public bool layer;   
    }
}
