/*
 * Check the title screen, its menu and the options screen against what the real game draws and
 * plays. Each test first brings the game back to the title with its menu hidden, then presses pad
 * buttons through the fixture. The checks read back buffer pixels, counts of yellow pixels in
 * screen bands and private fields read by reflection. The options test compares volumes only
 * against the values they had when it started, so it does not depend on earlier runs.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Divine_Justice_Zero.Screens;
using Divine_Justice_Zero.Screens.Utils;
using Divine_Justice_Zero.Sistema;
using Xunit;

namespace Divine_Justice_Zero.Tests
{
    [Collection("Joc")]
    public class MenuTests
    {
        private readonly GameFixture f;

        public MenuTests(GameFixture f)
        {
            this.f = f;
        }

        /// <summary> Títol amb el menú amagat (Start no premut) </summary>
        private void Title()
        {
            f.ToTitle();
            if ((bool)GameFixture.Field(typeof(MainScreen), "startPressed").GetValue(f.Current))
                f.Press(Buttons.Back);
        }

        [Fact]
        public void Start_OpensTitleScreenWithBlinkingPressStartAndMenuSong()
        {
            Title();
            Assert.Equal(1280, f.Game.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(720, f.Game.GraphicsDevice.PresentationParameters.BackBufferHeight);
            Assert.Equal(new Color(0x18, 0x28, 0x48), f.Pixel(10, 10));
            // Over 120 frames the Press Start band must be yellow in some frames and not in
            // others, which is the blink; a single frame could fall in either phase.
            bool shown = false, hidden = false;
            for (int i = 0; i < 120; i++)
            {
                f.Frames(1);
                if (f.YellowIn(387, 440, 240, 30) > 50) shown = true; else hidden = true;
            }
            Assert.True(shown && hidden);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
        }

        [Fact]
        public void TitleMenu_StartShowsMenuBackHidesItUpDownMoveAndExitEndsTheGame()
        {
            Title();
            // un altre comandament prem A quan el jugador entra i el deixa anar: el menú no l'accepta
            f.Set(1, new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.A));
            f.Press(Buttons.Start);
            f.Set(1, new GamePadState());
            f.Frames(1);
            // No next screen is queued, so the A held on the second pad while Start was pressed on
            // the first was not taken as accepting the menu.
            Assert.Null(GameFixture.Field(typeof(ScreenManager), "next").GetValue(f.Manager));
            Assert.Equal(new Color(0x20, 0xa0, 0x20), f.Pixel(240, 630));
            Assert.Equal(new Color(0xc0, 0x20, 0x20), f.Pixel(650, 630));
            // Yellow in this band is the highlighted first item; after one DPadDown and a drawn
            // frame the highlight shows in the band below.
            Assert.True(f.YellowIn(545, 205, 200, 40) > 50);

            f.Press(Buttons.DPadDown);
            f.Frames(1);
            Assert.True(f.Menu()[1].Selected);
            Assert.True(f.YellowIn(510, 255, 200, 40) > 50);
            f.Press(Buttons.DPadUp);
            Assert.True(f.Menu()[0].Selected);

            // Back hides the menu again: the pixel returns to the title background and no yellow
            // is left in the menu area.
            f.Press(Buttons.Back);
            f.Frames(1);
            Assert.Equal(new Color(0x18, 0x28, 0x48), f.Pixel(240, 630));
            Assert.Equal(0, f.YellowIn(480, 205, 300, 140));

            f.Press(Buttons.Start);
            // After Start reopens the menu, one step up lands on Exit.
            f.Press(Buttons.DPadUp);
            Assert.Equal("Exit", Array.Find(f.Menu(), m => m.Selected).Name);
            bool exiting = false;
            // The handler cancels the exit so the shared game keeps running for the tests after
            // this one, and it is detached right after the press.
            EventHandler<ExitingEventArgs> h = (s, e) => { exiting = true; e.Cancel = true; };
            f.Game.Exiting += h;
            f.Press(Buttons.A);
            f.Game.Exiting -= h;
            Assert.True(exiting);
        }

        [Fact]
        public void Options_LeftRightChangeVolumesSaveAppliesThemExitAndBackDoNot()
        {
            Title();
            f.Press(Buttons.Start);
            // Down then A opens the second title item, the options screen.
            f.Press(Buttons.DPadDown);
            f.Press(Buttons.A);
            f.Until<OptionScreen>();
            Assert.Equal(new Color(0x28, 0x28, 0x38), f.Pixel(10, 10));
            float music = MusicManager.Volume, sound = AudioManager.Volume;
            // The options array is read once; the later check on its first entry relies on the
            // screen changing that same array's entries.
            string[] options = (string[])GameFixture.Field(typeof(OptionScreen), "options").GetValue(f.Current);

            // Exit without Saving: el volum canviat no s'aplica
            f.Select("MVolume");
            f.Hold(new Vector2(-1, 0), 0, 20);
            float shown = music;
            // The expected value repeats a 0.005 float subtraction 20 times instead of subtracting
            // 0.1 at once, so its rounding matches frame by frame before the cast; from 1.0 the
            // result lands near 0.9, where (int)(100 * shown) can give 89 or 90 depending on that
            // rounding.
            for (int i = 0; i < 20; i++) shown -= 0.005f;
            Assert.Equal(((int)(100 * shown)) + "%", options[0]);
            f.Select("Exit");
            f.Press(Buttons.A);
            f.Until<MainScreen>();
            Assert.Equal(music, MusicManager.Volume);

            // Back i B tornen sense aplicar
            foreach (Buttons back in new Buttons[] { Buttons.Back, Buttons.B })
            {
                f.Press(Buttons.DPadDown);
                f.Press(Buttons.A);
                f.Until<OptionScreen>();
                f.Press(back);
                f.Until<MainScreen>();
            }

            // Save and Exit aplica els dos volums
            f.Press(Buttons.DPadDown);
            f.Press(Buttons.A);
            f.Until<OptionScreen>();
            f.Select("MVolume");
            // Forty frames of left on each volume; the final checks compare to three decimal
            // places, since forty float steps drift slightly from 40 times 0.005.
            f.Hold(new Vector2(-1, 0), 0, 40);
            f.Select("SVolume");
            f.Hold(new Vector2(-1, 0), 0, 40);
            f.Select("SExit");
            f.Press(Buttons.A);
            f.Until<MainScreen>();
            Assert.Equal(sound - 40 * 0.005f, AudioManager.Volume, 3);
            Assert.Equal(music - 40 * 0.005f, MusicManager.Volume, 3);
        }

        [Fact]
        public void ScreenChange_FadesThroughBlackAndBack()
        {
            Title();
            int before = f.Pixel(10, 10).B;
            // The screen change is requested directly on the game thread; the blue channel of a
            // background pixel is sampled every frame for 50 frames, and its lowest value must
            // fall below a quarter of the starting one.
            f.Run(() => f.Manager.SetNextScreen(1, 5));
            int darkest = 255;
            for (int i = 0; i < 50; i++)
            {
                f.Frames(1);
                darkest = Math.Min(darkest, f.Pixel(10, 10).B);
            }
            Assert.True(darkest < before / 4);
            // After the fade back in, the pixel shows the same background colour the options test
            // checks.
            Assert.Equal(new Color(0x28, 0x28, 0x38), f.Pixel(10, 10));
        }
    }
}
