/*
 * Holds one pooled projectile as a rectangle and a free flag. Every new shot starts free, and the
 * rectangle constructor shifts Y down by half the height.
 */
using Microsoft.Xna.Framework;

namespace Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Shots
{
    public class Shot {
        public bool isFree;
        public Rectangle bounding;

        public Shot()
        {
            this.isFree = true;
        }

        public Shot(Rectangle bounding)
        {
            this.bounding = bounding;
            this.bounding.Y += this.bounding.Height / 2;
            this.isFree = true;
        }
    }
}
