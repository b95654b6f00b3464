/*
 * Addon bombs reuse the pooled player shots but move diagonally down and right on each update,
 * down by speed times seconds and right by half of that. A bomb is freed once it passes the right
 * or bottom edge.
 */
using Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Utils;

namespace Divine_Justice_Zero.GameLogic.Entities.ShotTypes
{
    /// <summary>
    /// Bombardeig de l'addon: les bombes avancen i cauen
    /// </summary>
    class ShotBombardeig : ShotType
    {
        public ShotBombardeig(int id, int shotLimit, int speed, int power)
            : base(id, shotLimit, 1, speed, power) { }

        public override void UpdateFree(float seconds)
        {
            // Dif is truncated to int: at speed 300 and 1/60 s, dif is 5 and X gains 2. At low
            // speeds or short frames the step can be 0.
            int dif = (int)(this.Speed * seconds);
            foreach (Shots.Shot s in this.shot)
            {
                if (!s.isFree)
                {
                    s.bounding.X += dif / 2;
                    s.bounding.Y += dif;
                    if (s.bounding.X >= 1280 || s.bounding.Y > 720)
                        s.isFree = true;
                }
            }
        }
    }
}
