namespace Divine_Justice_Zero.GameLogic.Entities.Utils
{
    using Microsoft.Xna.Framework.Content;

    /// <summary>
    /// Facción a la que pertenece una entidad
    /// </summary>
    class Faction
    {
        /// <summary> Identificador de la facción </summary>
        private int id;
        /// <summary>
        /// Número de disparos de la facción
        /// </summary>
        private int nShots;

        /// <summary>
        /// Identificador de la facción
        /// </summary>
        public int Id
        {
            get { return id; }
        }
        /// <summary>
        /// Numero de disparos de la facción
        /// </summary>
        public int NShots
        {
            get { return nShots; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">Identificador de la Facción</param>
        public Faction(int id)
        { 
            this.id = id;
            nShots = 5;
            setProps();
        }
        /// <summary>
        /// Establece los atributos de la facción 
        /// </summary>
        private void setProps()
        {
            switch (id)
            {
                case 1:
                    nShots = 5;
                    break;
            }
        }
    }
}
