/*
 * Applies damage: enemy shots deal their type's Power to the player's parameters, body contact
 * deals a fixed 25, and player hits subtract the player's Power from the enemy's life, marking the
 * enemy dead at zero or below.
 */
using Divine_Justice_Zero.GameLogic.Entities.Utils;
using Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Utils;
using Divine_Justice_Zero.GameLogic.Entities;

namespace Divine_Justice_Zero.Sistema
{
    class CombatManager
    {
        public void EnemyVsPlayer(Params p, ref ShotType s)
        {
            p.ReceiveDmg(s.Power);
        }

        public void BodyCollision(Params p) {
            p.ReceiveDmg(25);
        }

        public void PlayerVsEnemy(Params player, ref Enemy enemy) {
            enemy.Life -= player.Power;
            if (enemy.Life <= 0)
            {
                enemy.Dead = true;
            }
        }
    }
}
