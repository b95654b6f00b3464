using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Divine_Justice_Zero.GameLogic;
using Divine_Justice_Zero.Screens;
using Divine_Justice_Zero.Screens.Utils;
using Divine_Justice_Zero.Sistema;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Divine_Justice_Zero.Tests
{
    /// <summary>
    /// El joc de veritat en una finestra (Xvfb), tot al seu propi fil: el context OpenGL és d'aquest fil.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        /// <summary>
        /// Every call into the game goes through this queue to one thread, which owns the OpenGL
        /// context.
        /// </summary>
        private readonly BlockingCollection<Action> jobs = new BlockingCollection<Action>();
        internal DivineJusticeZero Game;

        public GameFixture()
        {
            // The loop ends when Dispose calls CompleteAdding.
            Thread t = new Thread(() => { foreach (Action a in jobs.GetConsumingEnumerable()) a(); });
            // Background, so a job that hangs does not keep the process alive.
            t.IsBackground = true;
            t.Start();
            Run(() =>
            {
                Game = new DivineJusticeZero();
                // pads is declared below but is already allocated, because field initializers run
                // before the constructor body.
                for (int i = 0; i < pads.Length; i++)
                    pads[i] = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
            });
            // Both pads start released, and one frame runs so the game sees them.
            Set(0, new GamePadState());
            Set(1, new GamePadState());
            Run(() => Game.RunOneFrame());
        }

        // Dos comandaments virtuals d'SDL (ports 1 i 2 de MonoGame): el joc els llegeix com qualsevol comandament
        private readonly IntPtr[] pads = new IntPtr[2];
        [DllImport("libSDL2-2.0.so.0")] private static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport("libSDL2-2.0.so.0")] private static extern IntPtr SDL_JoystickOpen(int index);
        [DllImport("libSDL2-2.0.so.0")] private static extern int SDL_JoystickSetVirtualButton(IntPtr pad, int button, byte value);
        [DllImport("libSDL2-2.0.so.0")] private static extern int SDL_JoystickSetVirtualAxis(IntPtr pad, int axis, short value);
        [DllImport("libSDL2-2.0.so.0")] private static extern void SDL_JoystickUpdate();

        /// <summary> Deixa el comandament n en aquest estat (botons en l'ordre d'SDL, stick esquerre, gatells de -32768 deixats anar a 32767) </summary>
        public void Set(int n, GamePadState s)
        {
            // The position in this array is the SDL button index it drives.
            Buttons[] order = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton, Buttons.Start, Buttons.LeftStick,
                Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };
            Run(() =>
            {
                for (int i = 0; i < order.Length; i++)
                    SDL_JoystickSetVirtualButton(pads[n], i, (byte)(s.IsButtonDown(order[i]) ? 1 : 0));
                SDL_JoystickSetVirtualAxis(pads[n], 0, (short)(32767 * s.ThumbSticks.Left.X));
                // Y is negated because XNA thumbstick up is positive while the SDL axis up is
                // negative.
                SDL_JoystickSetVirtualAxis(pads[n], 1, (short)(-32767 * s.ThumbSticks.Left.Y));
                // A trigger of 0 gives -32768 and a trigger of 1 gives 65535 - 32768 = 32767.
                SDL_JoystickSetVirtualAxis(pads[n], 4, (short)(65535 * s.Triggers.Left - 32768));
                SDL_JoystickSetVirtualAxis(pads[n], 5, (short)(65535 * s.Triggers.Right - 32768));
                SDL_JoystickUpdate();
            });
        }

        internal ScreenManager Manager { get { return Game.ScreenManager; } }

        /// <summary> Pantalla actual (null mentre es carrega la següent) </summary>
        internal Screen Current
        {
            get { return (Screen)Field(typeof(ScreenManager), "current").GetValue(Manager); }
        }

        internal static FieldInfo Field(Type t, string name)
        {
            // Finds only fields declared on t itself, not private fields of base classes, which is
            // why menu is read through typeof(MenuScreen). A wrong name gives null.
            return t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        /// <summary> Executa al fil del joc </summary>
        public void Run(Action a)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                // done is set even when the action throws, so the caller never waits forever. The
                // error is rethrown on the caller's thread.
                jobs.Add(() => { try { a(); } catch (Exception e) { error = e; } done.Set(); });
                // Calling Run from inside a job deadlocks, because the only consumer thread is the
                // one waiting.
                done.Wait();
            }
            if (error != null)
                throw new Exception("al fil del joc", error);
        }

        public void Frames(int n)
        {
            Run(() => { for (int i = 0; i < n; i++) Game.Tick(); });
        }

        /// <summary> Fotogrames fins que la condició es compleix (o error) </summary>
        public void Until(Func<bool> cond, int max = 1500)
        {
            for (int i = 0; i < max; i++)
            {
                bool ok = false;
                // The condition is checked in the same job, right after each tick, so it sees that
                // frame's state.
                Run(() => { Game.Tick(); ok = cond(); });
                if (ok)
                    return;
            }
            throw new Exception("la condició no s'ha complert");
        }

        /// <summary> El jugador (comandament 0) manté l'estat uns fotogrames i el deixa anar </summary>
        public void Pad(GamePadState now, int frames = 1)
        {
            Set(0, now);
            Frames(frames);
            // The release plus one extra frame lets the game see the button go up, so the next
            // Press counts as a new press.
            Set(0, new GamePadState());
            Frames(1);
        }

        /// <summary> Prem i deixa anar un botó </summary>
        public void Press(Buttons b)
        {
            Pad(new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, b));
        }

        /// <summary> Manté l'stick esquerre o botons durant uns fotogrames </summary>
        public void Hold(Vector2 stick, Buttons b, int frames, float trigger = 0)
        {
            Pad(new GamePadState(stick, Vector2.Zero, trigger, trigger, b), frames);
        }

        /// <summary> Color d'un píxel del back buffer </summary>
        public Color Pixel(int x, int y)
        {
            Color[] c = new Color[1];
            // Reads what the last tick left in the back buffer.
            Run(() => Game.GraphicsDevice.GetBackBufferData(new Rectangle(x, y, 1, 1), c, 0, 1));
            return c[0];
        }

        /// <summary> Fotogrames fins que la pantalla T és l'actual i el fos ha acabat </summary>
        internal void Until<T>() where T : Screen
        {
            Until(() => Current is T && (float)Field(typeof(ScreenManager), "fade").GetValue(Manager) <= 0);
        }

        internal static bool Yellow(Color c) { return c.R > 200 && c.G > 180 && c.B < 80; }

        /// <summary> Píxels grocs (text seleccionat, "Press Start", obertura, plug) dins d'una franja </summary>
        public int YellowIn(int x, int y, int w, int h)
        {
            Color[] c = new Color[w * h];
            Run(() => Game.GraphicsDevice.GetBackBufferData(new Rectangle(x, y, w, h), c, 0, c.Length));
            return Array.FindAll(c, Yellow).Length;
        }

        /// <summary> Torna a la pantalla de títol des d'on sigui </summary>
        public void ToTitle()
        {
            // Retried each frame until SetNextScreen accepts the change.
            Until(() => Manager.SetNextScreen(0, 5));
            Until<MainScreen>();
        }

        internal MenuItem[] Menu()
        {
            return (MenuItem[])Field(typeof(MenuScreen), "menu").GetValue(Current);
        }

        /// <summary> Baixa pel menú fins a l'opció </summary>
        internal void Select(string name)
        {
            // Only moves down and relies on wrap-around. A name not in the menu loops forever, and
            // no selected item throws.
            while (Array.Find(Menu(), m => m.Selected).Name != name)
                Press(Buttons.DPadDown);
        }

        /// <summary>
        /// Del títol a la selecció, tria la facció i espera que s'acabi l'obertura de l'stage
        /// </summary>
        internal Scenario NewPlay(int faction, bool opening = true)
        {
            ToTitle();
            // Start is pressed only while the title menu is hidden.
            if (!(bool)Field(typeof(MainScreen), "startPressed").GetValue(Current))
                Press(Buttons.Start);
            Press(Buttons.A);
            Until<SelectionScreen>();
            Select("Faction" + faction);
            Press(Buttons.A);
            Until(() => Current is GameScreen);
            // With opening false this returns as soon as GameScreen is current, and Moment may
            // still be 0.
            if (opening)
                Until(() => Manager.GetScenario().Moment > 0);
            return Manager.GetScenario();
        }

        /// <summary> Llista privada de l'escenari (waiting, active, powerUps) </summary>
        internal List<T> List<T>(string name)
        {
            return (List<T>)Field(typeof(Scenario), name).GetValue(Manager.GetScenario());
        }

        public void Dispose()
        {
            Run(() => Game.Dispose());
            // Queued after the Dispose job, so the game is disposed on its own thread before the
            // loop ends.
            jobs.CompleteAdding();
        }
    }

    [CollectionDefinition("Joc")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
