/*
 * Tests rectangle overlaps between the player, scenery, power-ups, decorations, enemies and shots,
 * and passes damage to its own CombatManager. When a shot hits something it is marked free, which
 * returns it to its pool. The enemy checks wrap their loops in try blocks that discard any
 * exception, so a failure ends that loop without notice. EnemyVsDeco has an empty body.
 */
using System;
using Microsoft.Xna.Framework;
using Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Utils;
using Divine_Justice_Zero.GameLogic.Entities;

namespace Divine_Justice_Zero.Sistema
{
    class CollisionManager
    {
        private CombatManager combatManager;

        public CollisionManager() {
            combatManager = new CombatManager();
        }

        /// <summary>
        /// Applies 25 damage on every call while the rectangles overlap.
        /// </summary>
        public void PlayerVsScenario(ref Player player, ScenarioObject scenObj) {
            if (scenObj.Bounding.Intersects(player.Bounding))
                combatManager.BodyCollision(player.Param);
        }

        /// <summary>
        /// Only reports the overlap; acting on it is left to the caller.
        /// </summary>
        public bool PlayerVsPowerUp(ref Player player, PowerUp powerUp) {
            if (powerUp.Bound.Intersects(player.Bounding))
                return true;

            return false;
        }

        public void PlayerVsDecoration(ref Player player, ref Decoration deco)
        {
            // Any decoration stops a shot that hits it, but only destroyable ones are freed.
            for (int i = 0; i < player.Shots.ShotLimit; i++)
            {
                if (!player.Shots.Shot[i].isFree && player.Shots.Shot[i].bounding.Intersects(deco.Bounding))
                {
                    player.Shots.Shot[i].isFree = true;
                    if (deco.Destroyable) {
                        deco.IsFree = true;
                    }
                }
            }
        }

        public void PlayerVsEnemy(ref Player player, ref Enemy enemy) {
            try
            {
                for (int i = 0; i < player.Shots.ShotLimit; i++)
                {
                    // Each overlapping shot applies damage separately, so two shots hitting in the
                    // same call damage the enemy twice.
                    if (!player.Shots.Shot[i].isFree && player.Shots.Shot[i].bounding.Intersects(enemy.Bounding))
                    {
                        player.Shots.Shot[i].isFree = true;
                        player.ShotsHit += 1;
                        combatManager.PlayerVsEnemy(player.Param, ref enemy);
                        enemy.Damaged = 20;
                    }
                }
            }
            catch (Exception) { }
            // A separate try block means a failure in the main-shot loop does not skip the addon's
            // shots. Addon hits do not add to ShotsHit.
            try
            {
                if (player.GetAddon != null)
                {
                    for (int i = 0; i < player.GetAddon.GetShot().ShotLimit; i++)
                    {
                        if (!player.GetAddon.GetShot().Shot[i].isFree && player.GetAddon.GetShot().Shot[i].bounding.Intersects(enemy.Bounding))
                        {
                            player.GetAddon.GetShot().Shot[i].isFree = true;
                            combatManager.PlayerVsEnemy(player.Param, ref enemy);
                            enemy.Damaged = 20;
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        public void EnemyVsDeco(ref ShotType[] shotTypes, ref Decoration deco)
        {
        }

        public void EnemyVsPlayer(ref ShotType[] shotTypes, ref Player player)
        {
            try
            {
                for (int i = 0; i < shotTypes.Length; i++)
                {
                    for (int e = 0; e < shotTypes[i].Shot.Count; e++)
                    {
                        // The inner try skips only the failing shot. The outer try catches
                        // failures in reading the array length or the list count.
                        try
                        {
                            // Null entries in the shot list are skipped.
                            if (shotTypes[i].Shot[e] == null) { continue; }
                            if (shotTypes[i].Shot[e].bounding.Intersects(player.Bounding))
                            {
                                shotTypes[i].Shot[e].isFree = true;
                                player.TimesDamaged += 1;
                                player.Damaged = 20;
                                // Damage comes from the shot type's Power, so every shot of one
                                // type hits equally hard.
                                combatManager.EnemyVsPlayer(player.Param, ref shotTypes[i]);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception) { }
        }
    }
}
