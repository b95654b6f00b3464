using Microsoft.Xna.Framework;

namespace Divine_Justice_Zero.GameLogic.Entities
{
    /// <summary>
    /// Decorat de l'escenari que atura els trets del jugador; si és destruïble, el tret l'allibera
    /// </summary>
    class Decoration
    {
        public Rectangle Bounding;
        public bool Destroyable;
        public bool IsFree;
    }
}
