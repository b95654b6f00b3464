/*
 * Holds one shot type picked from an id and passes content loading, per-frame updates, drawing and
 * firing straight through to it, using its UpdateFree and DrawFree calls.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Utils;
using Divine_Justice_Zero.GameLogic.Entities.ShotTypes;

namespace Divine_Justice_Zero.GameLogic.Entities.Utils
{
    class Addon
    {
        ShotType shotType;

        public Addon(int id)
        {
            // Ids 0 and 2 share one ShotBombardeig setup, and ids 1 and 3 another that differs
            // only in the first argument; every other id, negative ones too, gets a ShotMisil.
            if (id == 0 || id == 2) shotType = new ShotBombardeig(7, 2, 500,5);
            else if (id == 1 || id == 3) shotType = new ShotBombardeig(6, 2, 500, 5);
            else shotType = new ShotMisil(8, 4, 500, 5);
        }
        public void LoadContent(ref ContentManager content, ref SpriteBatch sp)
        {
            shotType.LoadContent(ref content, ref sp);
        }

        public void Update(float seconds)
        {
            shotType.UpdateFree(seconds);
        }
        public void Draw(ref SpriteBatch sp)
        {
            shotType.DrawFree(ref sp);
        }

        public void DoShot(Vector3 position)
        {
            shotType.DoShot(position);
        }

        public ShotType GetShot()
        {
            return shotType;
        }

    }
}
