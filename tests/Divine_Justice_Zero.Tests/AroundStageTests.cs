/*
 * Drive the real game through what happens around a stage: pausing and resuming, a stage end in
 * trial and in paid mode, losing all life, and the run through the last stages of a faction. Every
 * test starts a game from the title through the fixture's NewPlay. Each then presses virtual pad
 * buttons and waits frame by frame for the next screen, reading private fields such as the
 * scenario lists and the game over title by reflection. Tests that switch off trial mode rely on
 * Dispose to switch it back, because Guide.IsTrialMode is static and the same game runs every test
 * class in the collection.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Divine_Justice_Zero.GameLogic;
using Divine_Justice_Zero.GameLogic.Entities;
using Divine_Justice_Zero.Screens;
using Xunit;

namespace Divine_Justice_Zero.Tests
{
    /// <summary>
    /// Joins the collection that shares one GameFixture, so these tests run one after another on
    /// the same game and cannot assume which screen is current when they start.
    /// </summary>
    [Collection("Joc")]
    public class AroundStageTests : IDisposable
    {
        private readonly GameFixture f;

        public AroundStageTests(GameFixture f)
        {
            this.f = f;
        }

        /// <summary>
        /// xUnit calls Dispose after each test on that test's own instance; restoring the trial
        /// flag here keeps a paid run from reaching later tests that expect trial mode, such as the
        /// stage end going to game over.
        /// </summary>
        public void Dispose()
        {
            Guide.IsTrialMode = true;
        }

        /// <summary> Tots els objectes de l'stage han entrat i han marxat </summary>
        private void Clear()
        {
            // Emptying both the waiting and the active lists on the game thread meets the stage's
            // end condition while life is left, so the next frames move on as if the stage had
            // been cleared.
            f.Run(() =>
            {
                f.List<ScenarioObject>("waiting").Clear();
                f.List<Enemy>("active").Clear();
            });
        }

        private string Title()
        {
            // Only valid while a GOverScreen is current, since reading this field from another
            // screen type throws; callers wait for that screen first.
            return (string)GameFixture.Field(typeof(GOverScreen), "title").GetValue(f.Current);
        }

        [Fact]
        public void Pause_ResumeReturnsToTheSameStageAndMomentQuitReturnsToTitle()
        {
            Scenario scen = f.NewPlay(0);
            f.Until(() => f.List<Enemy>("active").Count > 0);
            // Life and score are changed before pausing so the resume can show that they survive.
            f.Run(() => { scen.Player.Param.Life = 150; scen.Player.Score = 300; });
            f.Press(Buttons.Start);
            f.Until<PauseScreen>();
            // The moment and a copy of the active enemies are taken once paused; 90 more frames
            // must leave the moment unchanged, so pause stops the stage clock.
            int moment = scen.Moment;
            List<Enemy> enemies = new List<Enemy>(f.List<Enemy>("active"));
            f.Frames(90);
            Assert.Equal(moment, scen.Moment);

            f.Select("Resume");
            f.Press(Buttons.A);
            // The moment is checked as soon as GameScreen is current, before its fade ends, and
            // the enemy list after it; Assert.Equal compares the copied list element by element,
            // and the same Scenario object shows resume does not rebuild the stage.
            f.Until(() => f.Current is GameScreen);
            Assert.Same(scen, f.Manager.GetScenario());
            Assert.Equal(moment, scen.Moment);
            f.Until<GameScreen>();
            Assert.Equal(enemies, f.List<Enemy>("active"));
            Assert.Equal(150, scen.Player.Param.Life);
            Assert.Equal(300, scen.Player.Score);
            Assert.Equal(0, f.YellowIn(440, 320, 400, 40));
            Assert.Equal(new Color(0x10, 0x18, 0x30), f.Pixel(1275, 5));
            // The clock has to move again once the fade has finished.
            f.Until(() => scen.Moment > moment);

            // Back opens the pause screen just as Start does.
            f.Press(Buttons.Back);
            f.Until<PauseScreen>();
            f.Select("Quit");
            f.Press(Buttons.A);
            f.Until<MainScreen>();
        }

        [Fact]
        public void StageEnd_InTrialGoesToGameOver()
        {
            Scenario scen = f.NewPlay(0);
            Clear();
            // Trial mode is the default here, so a cleared stage goes straight to game over even
            // though the ship still has life.
            f.Until<GOverScreen>();
            Assert.True(scen.Player.Param.Life > 0);
            Assert.Equal("Game Over", Title());
        }

        [Fact]
        public void StageEnd_PaidShowsTheResultsThenAcceptStartsTheNextStageWithTheShipReset()
        {
            Guide.IsTrialMode = false;
            Scenario scen = f.NewPlay(1);
            // Paid mode: the cleared stage first shows results built from the counters set here.
            f.Run(() =>
            {
                scen.Player.ShotsHit = 3;
                scen.Player.TimesDamaged = 2;
                scen.Player.Score = 500;
                scen.Player.Param.Life = 120;
            });
            Clear();
            f.Until<ScoreScreen>();
            string[] results = (string[])GameFixture.Field(typeof(ScoreScreen), "results").GetValue(f.Current);
            Assert.Equal(new string[] { "Stage Clear", "Hits: 3", "Times Damaged: 2", "Score: 500" }, results);

            f.Press(Buttons.A);
            f.Until<GameScreen>();
            Scenario next = f.Manager.GetScenario();
            Assert.Equal("Espai", next.Id);
            // The next stage keeps the same Player object but resets its life to 199, its hit
            // count and its position.
            Assert.Same(scen.Player, next.Player);
            Assert.Equal(199, next.Player.Param.Life);
            Assert.Equal(0, next.Player.ShotsHit);
            Assert.Equal(new Vector3(200, 360, 900), next.Player.Position);
        }

        [Fact]
        public void LifeGone_EndsOnGameOverWhoseAcceptReturnsToTitleForANewPlay()
        {
            Guide.IsTrialMode = false;
            Scenario scen = f.NewPlay(0);
            // Setting life to zero on the game thread is enough to end the stage.
            f.Run(() => scen.Player.Param.Life = 0);
            f.Until<GOverScreen>();
            Assert.Equal("Game Over", Title());
            f.Press(Buttons.A);
            f.Until<MainScreen>();
            // A second NewPlay from the title builds a new Scenario instead of reusing the ended
            // one.
            Assert.NotSame(scen, f.NewPlay(0, false));
        }

        [Fact]
        public void NextScenario_StopsAfterSixStagesWithTheGameFinished()
        {
            Guide.IsTrialMode = false;
            // No opening wait, since the loop forces each stage end itself.
            f.NewPlay(5, false);
            List<string> ids = new List<string>();
            for (int i = 0; i < 6; i++)
            {
                ids.Add(f.Manager.GetScenario().Id);
                // SetNextScreen is called every frame until it returns true; the test then waits
                // for the score screen and moves on with NextScenario.
                f.Until(() => f.Manager.SetNextScreen(5, 1));
                f.Until<ScoreScreen>();
                f.Run(() => f.Manager.NextScenario(f.Manager.GetPlayer()));
            }
            Assert.Equal(new string[] { "Espai2", "Glaciar", "Industrial2", "Ciutat", "Ciutat2", "Nubols" }, ids);
            // After the sixth stage NextScenario has no stage left: the scenario stays on the last
            // one and the game ends on the game over screen with the finished title.
            f.Until<GOverScreen>();
            Assert.Equal("Nubols", f.Manager.GetScenario().Id);
            Assert.Equal("Game Finished", Title());
        }
    }
}
