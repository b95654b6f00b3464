/*
 * Exercise a stage in play: faction selection, the stage opening, scrolling and enemy arrival, the
 * ship's movement, shots and drawing, hits on enemies and on the ship, the HUD and the finish
 * condition. Most tests start a game through the fixture, then either drive it with pad input over
 * frames or call scenario methods directly inside one Run, so no frame passes between the steps
 * they check. Private state is read with Get. The last three tests build an enemy, a shot pool and
 * a ThreadManager on their own, without the running game, and feed them GameTime values by hand.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Divine_Justice_Zero.GameLogic;
using Divine_Justice_Zero.GameLogic.Effects.Utils;
using Divine_Justice_Zero.GameLogic.Entities;
using Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Utils;
using Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Shots;
using Divine_Justice_Zero.Screens;
using Divine_Justice_Zero.Sistema;
using Xunit;

namespace Divine_Justice_Zero.Tests
{
    [Collection("Joc")]
    public class StageTests
    {
        private readonly GameFixture f;

        public StageTests(GameFixture f)
        {
            this.f = f;
        }

        /// <summary>
        /// Looks the field up on the object's runtime type with non-public instance binding, which
        /// does not reach private fields declared in a base class; a name that is not found gives a
        /// null FieldInfo and a NullReferenceException.
        /// </summary>
        private static object Get(object o, string name)
        {
            return GameFixture.Field(o.GetType(), name).GetValue(o);
        }

        private Enemy FirstEnemy()
        {
            // Waits up to the fixture's 1500 frames for the first enemy to enter and returns it.
            f.Until(() => f.List<Enemy>("active").Count > 0);
            return f.List<Enemy>("active")[0];
        }

        [Fact]
        public void Selection_UpDownChooseAcceptStartsFactionFirstStageBackReturnsToTitle()
        {
            f.ToTitle();
            if (!(bool)Get(f.Current, "startPressed"))
                f.Press(Buttons.Start);
            f.Press(Buttons.A);
            f.Until<SelectionScreen>();
            f.Select("Faction3");
            f.Press(Buttons.DPadUp);
            // One step up from Faction3 must select the item at index 2.
            Assert.True(f.Menu()[2].Selected);
            f.Press(Buttons.Back);
            f.Until<MainScreen>();

            Scenario scen = f.NewPlay(2, false);
            Assert.Equal("Ciutat", scen.Id);
            Assert.Equal(2, scen.Player.Faction.Id);
        }

        [Fact]
        public void StageOpening_ShowsTheEventThenStartsTheClock()
        {
            Scenario scen = f.NewPlay(0, false);
            // The opening is the GameScreen's private eventScreen; while it is active the stage
            // clock stays at zero and no enemy has entered, and it is inactive by the time the
            // clock moves.
            object opening = Get(f.Current, "eventScreen");
            f.Frames(2);
            Assert.True((bool)Get(opening, "active"));
            Assert.Equal(0, scen.Moment);
            Assert.Empty(f.List<Enemy>("active"));
            f.Until(() => scen.Moment > 0);
            Assert.False((bool)Get(opening, "active"));
        }

        [Fact]
        public void World_BackgroundScrollsEnemiesComeInAtTheirMomentMoveAndFire()
        {
            Scenario scen = f.NewPlay(0);
            // The array reference is read once; later reads of bg[0] see the scroll because the
            // background updates that same array.
            Vector2[] bg = (Vector2[])Get(Get(scen, "background"), "position");
            float x0 = bg[0].X;
            f.Frames(10);
            Assert.True(bg[0].X < x0);

            Enemy e = FirstEnemy();
            Assert.True(scen.Moment >= 2);
            // Six objects wait in this first stage; one has moved to the active list by the time
            // the first enemy appears, at moment 2 or later.
            Assert.Equal(6 - 1, f.List<ScenarioObject>("waiting").Count);
            float ex = e.Position.X;
            // The enemy fires through the scenario's shot pool at the index its type names;
            // waiting for a shot in that pool also gives the enemy time to move left.
            ShotType enemyShots = ((ShotType[])Get(scen, "shotTypes"))[e.EnemyType.Shot];
            f.Until(() => enemyShots.Shot.Count > 0);
            Assert.True(e.Position.X < ex);
        }

        [Fact]
        public void Ship_MovesFiresItsShotAndTheAddonWithEngineFire()
        {
            Player p = f.NewPlay(0).Player;
            float x0 = p.Position.X;
            f.Hold(new Vector2(1, 0), 0, 10);
            Assert.True(p.Position.X > x0);
            // Fewer than 40 free particles in the ship's fire system means the engine fire is
            // emitting while it moves.
            Assert.True(((ParticleSystem)Get(p, "fire")).FreeParticleCount < 40);

            // A held for two frames puts a player shot in use; later both triggers are held at 1,
            // which the fixture turns into the axis value 65535 - 32768 = 32767, and that fires
            // the addon.
            f.Hold(Vector2.Zero, Buttons.A, 2);
            Assert.Contains(p.Shots.Shot, s => !s.isFree);
            f.Frames(20);
            f.Hold(Vector2.Zero, 0, 2, 1f);
            Assert.Contains(p.GetAddon.GetShot().Shot, s => !s.isFree);

            // la nau es dibuixa igual amb la seva part a partir d'un vèrtex que no és el primer del buffer
            Color[] drawn = new Color[2];
            // The part's vertex data is copied into the second half of a buffer twice as long,
            // with the first half left zero, and the ship is drawn twice into a render target:
            // first with its own buffer at offset 0, then with the shared buffer and VertexOffset
            // equal to the vertex count. The switch happens after each read, so drawn[0] and
            // drawn[1] hold the pixel at the ship's position from each pass; the part's buffer and
            // offset are restored afterwards so later tests draw the ship normally.
            f.Run(() =>
            {
                ModelMeshPart part = ((Model)Get(p, "model")).Meshes[0].MeshParts[0];
                VertexBuffer own = part.VertexBuffer;
                GraphicsDevice gd = own.GraphicsDevice;
                byte[] data = new byte[own.VertexCount * own.VertexDeclaration.VertexStride];
                own.GetData(data);
                byte[] two = new byte[2 * data.Length];
                data.CopyTo(two, data.Length);
                VertexBuffer shared = new VertexBuffer(gd, own.VertexDeclaration, 2 * own.VertexCount, BufferUsage.None);
                shared.SetData(two);
                RenderTarget2D rt = new RenderTarget2D(gd, 1280, 720, false, SurfaceFormat.Color, DepthFormat.Depth24);
                SpriteBatch sp = new SpriteBatch(gd);
                for (int i = 0; i < 2; i++)
                {
                    gd.SetRenderTarget(rt);
                    gd.Clear(Color.Black);
                    p.Draw(ref sp);
                    gd.SetRenderTarget(null);
                    rt.GetData(0, new Rectangle((int)p.Position.X, (int)p.Position.Y, 1, 1), drawn, i, 1);
                    part.VertexBuffer = shared;
                    part.VertexOffset = own.VertexCount;
                }
                part.VertexBuffer = own;
                part.VertexOffset = 0;
            });
            Assert.NotEqual(Color.Black, drawn[0]);
            Assert.Equal(drawn[0], drawn[1]);
        }

        [Fact]
        public void Hit_DamagesThenKillsTheEnemyWithSmokeScoreAndItsPowerUp()
        {
            Scenario scen = f.NewPlay(0);
            Player p = scen.Player;
            Enemy e = FirstEnemy();
            // A power-up is put in the enemy's private field so the test can check that killing
            // the enemy releases this very object.
            PowerUp drop = new PowerUp(true);
            f.Run(() =>
            {
                GameFixture.Field(typeof(Enemy), "powerUp").SetValue(e, drop);
                // The player's first shot is marked in use and given the enemy's bounding, so
                // CheckPlayerShot sees a hit without the shot flying; the check frees it again.
                Shot s = p.Shots.Shot[0];
                s.isFree = false;
                s.bounding = e.Bounding;
                scen.CheckPlayerShot();
                Assert.True(s.isFree);
                Assert.Equal(e.EnemyType.Param.Life - p.Param.Power, e.Life);
                Assert.Equal(20, e.Damaged);
                Assert.False(e.Dead);
                // Further hits reuse the same shot until the enemy dies, all inside one Run so no
                // frame passes.
                while (!e.Dead)
                {
                    s.isFree = false;
                    s.bounding = e.Bounding;
                    scen.CheckPlayerShot();
                }
            });
            // The hit count equals life divided by power; a life of 6 and a power of 2 would take
            // three hits. The kill is worth 100 points and releases smoke.
            Assert.Equal(e.EnemyType.Param.Life / p.Param.Power, p.ShotsHit);
            Assert.Equal(100, p.Score);
            Assert.True(((ParticleSystem)Get(scen, "smoke")).FreeParticleCount < 150);
            Assert.Contains(drop, f.List<PowerUp>("powerUps"));
            // The dead enemy leaves the active list within ten frames.
            f.Frames(10);
            Assert.DoesNotContain(e, f.List<Enemy>("active"));
        }

        [Fact]
        public void Damage_EnemyShotAndBodyHurtTheShipAndAPowerUpLightsItsPlug()
        {
            Scenario scen = f.NewPlay(0);
            Player p = scen.Player;
            ShotType enemyShots = ((ShotType[])Get(scen, "shotTypes"))[0];
            f.Run(() =>
            {
                // AddShot places a shot from pool 0 on the ship's position, so CheckPlayer
                // registers a hit at once.
                enemyShots.AddShot(p.Position);
                scen.CheckPlayer();
            });
            // The ship starts at 199 life and loses the pool's power; its damage counter is back
            // to zero within 30 frames.
            Assert.Equal(199 - enemyShots.Power, p.Param.Life);
            Assert.Equal(1, p.TimesDamaged);
            Assert.True(p.Damaged > 0);
            f.Frames(30);
            Assert.Equal(0, p.Damaged);

            Enemy e = FirstEnemy();
            f.Run(() =>
            {
                // The first enemy is moved onto the ship and updated with a zero step before the
                // check; body contact costs a further 25 life.
                e.Position = p.Position;
                e.Update(0);
                scen.CheckPlayer();
            });
            Assert.Equal(199 - enemyShots.Power - 25, p.Param.Life);

            f.Run(() =>
            {
                // A PowerUp built with false and loaded at the ship's bounding X and Y is picked
                // up by the next check: the shield plug lights and the list empties.
                PowerUp shield = new PowerUp(false);
                Microsoft.Xna.Framework.Content.ContentManager content = f.Game.Content;
                shield.LoadContent(ref content, new Vector3(p.Bounding.X, p.Bounding.Y, 0));
                f.List<PowerUp>("powerUps").Add(shield);
                scen.CheckPlayer();
            });
            Assert.True(p.ShieldPlug);
            Assert.Empty(f.List<PowerUp>("powerUps"));
        }

        [Fact]
        public void Hud_FollowsLifeScoreAndPlugs()
        {
            Scenario scen = f.NewPlay(0);
            f.Run(() =>
            {
                // Life, score and the speed plug are set on the game thread; two frames let the
                // HUD refresh before its private fields are read.
                scen.Player.Param.Life = 55;
                scen.Player.Score = 1234;
                scen.Player.SpeedPlug = true;
            });
            f.Frames(2);
            object hud = Get(scen, "interfaceManager");
            Assert.Equal(4, Get(hud, "lastLifeBar"));
            // The score is kept as ten digits, lowest first: 1234 becomes 4, 3, 2, 1 followed by
            // six zeros.
            Assert.Equal(new int[] { 4, 3, 2, 1, 0, 0, 0, 0, 0, 0 }, Get(hud, "score"));
            Assert.Equal(1, Get(hud, "nSpeedPlug"));
            Assert.Equal(0, Get(hud, "nShieldPlug"));
            // The lit speed plug shows as a yellow pixel at this HUD spot.
            Assert.True(GameFixture.Yellow(f.Pixel(120, 630)));
        }

        [Fact]
        public void Finish_WhenEveryObjectCameAndWentOrTheLifeIsGone()
        {
            Scenario scen = f.NewPlay(0);
            FirstEnemy();
            // IsFinished is read straight after each change, with no frames between; life at zero
            // finishes the stage on its own, while with life back at 199 it counts as finished
            // only once both the waiting and active lists are empty.
            Assert.False(scen.IsFinished);
            f.Run(() => scen.Player.Param.Life = 0);
            Assert.True(scen.IsFinished);
            f.Run(() =>
            {
                scen.Player.Param.Life = 199;
                f.List<ScenarioObject>("waiting").Clear();
            });
            Assert.False(scen.IsFinished);
            f.Run(() => f.List<Enemy>("active").Clear());
            Assert.True(scen.IsFinished);
            // Trial mode, the default, sends the finished stage to game over.
            f.Until<GOverScreen>();
        }

        [Fact]
        public void Enemy_CanShootWaitsARandomFirstDelayThenItsCadencyAndItsRollDropsAPowerUp()
        {
            EnemyType t = new EnemyType();
            t.Param = new Divine_Justice_Zero.GameLogic.Entities.Utils.Params(10, 1);
            t.Cadency = 1000;
            // Changing only the last constructor argument from 10 to 11 removes the power-up.
            EnemyNormal e = new EnemyNormal(ref t, 1, 100, 10);
            Assert.NotNull(e.PowerUp);
            Assert.Null(new EnemyNormal(ref t, 1, 100, 11).PowerUp);

            // CanShoot reads the total game time. Here the first shot is refused at 1 ms but
            // allowed at 1001.5 ms; after it, 1002 and 2001 are refused, 2001 being 999.5 ms later
            // and short of the 1000 ms cadency, and 3002 is allowed again. A dead enemy is refused
            // even at 10000 ms.
            Func<double, bool> at = ms => { GameTime g = new GameTime(TimeSpan.FromMilliseconds(ms), TimeSpan.Zero); return e.CanShoot(ref g); };
            Assert.False(at(1));
            Assert.True(at(1001.5));
            Assert.False(at(1002));
            Assert.False(at(2001));
            Assert.True(at(3002));
            e.Dead = true;
            Assert.False(at(10000));
        }

        [Fact]
        public void ShotPool_NeverOutgrowsItsLimitAndFreesShotsOffScreen()
        {
            ShotType pool = new Divine_Justice_Zero.GameLogic.Entities.ShotTypes.ShotNormal(0, 5, 1, 900, 10);
            // Eight DoShot calls leave exactly five shots, all in use, so requests beyond the
            // pool's size add no shots; UpdateFree with 2 then frees every one of them.
            for (int i = 0; i < 8; i++)
                pool.DoShot(new Vector3(100, 100, 0));
            Assert.Equal(5, pool.Shot.Count);
            Assert.All(pool.Shot, s => Assert.False(s.isFree));
            pool.UpdateFree(2f);
            Assert.All(pool.Shot, s => Assert.True(s.isFree));
        }

        [Fact]
        public void ThreadManager_RunsEachCodeEveryPeriodAndIsReusedAfterDispose()
        {
            ThreadManager tm = new ThreadManager();
            int runs = 0;
            // The code runs with a 100 ms period; five updates of 60 ms make 300 ms, which holds
            // three periods, so it runs three times.
            tm.AddThread(g => runs++, 100, 3);
            GameTime step = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(60));
            for (int i = 0; i < 5; i++)
                tm.Update(ref step);
            Assert.Equal(3, runs);
            // After Dispose the code does not run in the next two updates, yet the same manager
            // accepts new code: two 60 ms steps pass 100 ms once and add one run.
            tm.Dispose();
            tm.Update(ref step);
            tm.Update(ref step);
            Assert.Equal(3, runs);
            tm.AddThread(g => runs++, 100, 3);
            tm.Update(ref step);
            tm.Update(ref step);
            Assert.Equal(4, runs);
        }
    }
}
