/*
 * A shot type with no behavior of its own; both constructors only forward their arguments to
 * ShotType.
 */
using Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Utils;

namespace Divine_Justice_Zero.GameLogic.Entities.ShotTypes
{
    internal class ShotNormal : ShotType {

        public ShotNormal() : base() { }
        public ShotNormal(int id, int shotLimit, int animation, int speed,int power) : base(id, shotLimit, animation, speed, power) { }
        
    }
}
