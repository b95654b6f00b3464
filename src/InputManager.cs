/*
 * Gathers keyboard and four-gamepad input into per-frame snapshots and exposes them as menu and
 * game actions. Update must run once per frame: it moves each Current state into its Last field
 * and reads fresh ones, and the properties compare the two to tell a held control from one that
 * was just pressed. The static playerIndex is shared by all instances. Login sets it from the
 * first pad whose Start was just pressed, and while it is nonzero Update reads only that pad and
 * blanks the other three, so every property then answers for the keyboard plus one pad.
 * GetPlayerIndex turns that number into the framework's PlayerIndex.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using EvraRa;

namespace Divine_Justice_Zero
{
    /// <summary>
    /// Each property ORs the keyboard with all four pad slots, so callers never choose a pad;
    /// limiting input to one player happens only through the blanking in Update.
    /// </summary>
    class InputManager
    {
        /// <summary>
        /// Logged-in pad number, 1 to 4, or 0 when nobody is logged in; being static, it is shared
        /// by every InputManager and survives the creation of new instances.
        /// </summary>
        public static int playerIndex;

        /// <summary>
        /// Snapshots taken by the latest Update; the numeric suffix is the pad slot, PlayerIndex
        /// One to Four.
        /// </summary>
        public KeyboardState CurrentKeyboardState;
        public GamePadState CurrentGamePadState1;
        public GamePadState CurrentGamePadState2;
        public GamePadState CurrentGamePadState3;
        public GamePadState CurrentGamePadState4;

        /// <summary>
        /// Snapshots from the Update before the latest one; the edge-triggered properties such as
        /// Up or Accept fire only when these differ from the Current ones.
        /// </summary>
        public KeyboardState LastKeyboardState;
        public GamePadState LastGamePadState1;
        public GamePadState LastGamePadState2;
        public GamePadState LastGamePadState3;
        public GamePadState LastGamePadState4;

        /// <summary>
        /// Maps 1..4 to PlayerIndex.One..Four. Any other value, including 0 before Login succeeds,
        /// falls through to PlayerIndex.One, so a caller cannot use this method to tell "nobody
        /// logged in" from pad one.
        /// </summary>
        public static PlayerIndex GetPlayerIndex()
        {
            switch (playerIndex)
            {
                case 1:
                    {
                        return PlayerIndex.One;
                    }
                case 2:
                    {
                        return PlayerIndex.Two;
                    }
                case 3:
                    {
                        return PlayerIndex.Three;
                    }
                case 4:
                    {
                        return PlayerIndex.Four;
                    }
                default:
                    {
                        return PlayerIndex.One;
                    }
            }
        }

        /// <summary>
        /// Held-state check, true on every frame the condition lasts. The pad side looks only at
        /// the left thumbstick, not the D-pad, and any value above zero counts, so a Y of 0.01
        /// already returns true; the keyboard Up arrow is the alternative. DownPressed, LeftPressed
        /// and RightPressed follow the same pattern on the other directions.
        /// </summary>
        public bool UpPressed
        {
            get
            {
                if (CurrentKeyboardState.IsKeyDown(Keys.Up) || (((((CurrentGamePadState1.ThumbSticks.Left.Y > 0f) || (CurrentGamePadState2.ThumbSticks.Left.Y > 0f)) || (CurrentGamePadState3.ThumbSticks.Left.Y > 0f)) || (CurrentGamePadState4.ThumbSticks.Left.Y > 0f))))
                {
                    return true;
                }
                return false;
            }
        }

        public bool DownPressed
        {
            get
            {
                if (CurrentKeyboardState.IsKeyDown(Keys.Down) || (((((CurrentGamePadState1.ThumbSticks.Left.Y < 0f) || (CurrentGamePadState2.ThumbSticks.Left.Y < 0f)) || (CurrentGamePadState3.ThumbSticks.Left.Y < 0f)) || (CurrentGamePadState4.ThumbSticks.Left.Y < 0f))))
                {
                    return true;
                }
                return false;
            }
        }

        public bool LeftPressed
        {
            get
            {
                if (CurrentKeyboardState.IsKeyDown(Keys.Left) || (((((CurrentGamePadState1.ThumbSticks.Left.X < 0f) || (CurrentGamePadState2.ThumbSticks.Left.X < 0f)) || (CurrentGamePadState3.ThumbSticks.Left.X < 0f)) || (CurrentGamePadState4.ThumbSticks.Left.X < 0f))))
                {
                    return true;
                }
                return false;
            }
        }

        public bool RightPressed
        {
            get
            {
                if (CurrentKeyboardState.IsKeyDown(Keys.Right) || (((((CurrentGamePadState1.ThumbSticks.Left.X > 0f) || (CurrentGamePadState2.ThumbSticks.Left.X > 0f)) || (CurrentGamePadState3.ThumbSticks.Left.X > 0f)) || (CurrentGamePadState4.ThumbSticks.Left.X > 0f))))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Space counts as soon as it is down, but a pad's A only counts when it was Pressed in
        /// both the latest and the previous snapshot, so a pad press is reported from its second
        /// Update onward and not on the frame it starts.
        /// </summary>
        public bool AcceptPressed
        {
            get
            {
                if (CurrentKeyboardState.IsKeyDown(Keys.Space) || (((((CurrentGamePadState1.Buttons.A == ButtonState.Pressed && LastGamePadState1.Buttons.A == ButtonState.Pressed) || (CurrentGamePadState2.Buttons.A == ButtonState.Pressed && LastGamePadState2.Buttons.A == ButtonState.Pressed)) || (CurrentGamePadState3.Buttons.A == ButtonState.Pressed && LastGamePadState3.Buttons.A == ButtonState.Pressed)) || (CurrentGamePadState4.Buttons.A == ButtonState.Pressed && LastGamePadState4.Buttons.A == ButtonState.Pressed))))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Edge-triggered: true only on the Update where the control goes from inactive to active.
        /// For a pad, either the D-pad Up button changing from Released to Pressed or the left
        /// stick Y crossing from zero or below to above zero fires it. For example, Y going from 0
        /// to 0.3 fires, then 0.3 to 0.5 does not, and the stick must return to 0 or below before
        /// it can fire again.
        /// </summary>
        public bool Up
        {
            get
            {
                if (IsNewKeyPress(Keys.Up) || (((((CurrentGamePadState1.DPad.Up == ButtonState.Pressed && LastGamePadState1.DPad.Up == ButtonState.Released) || (CurrentGamePadState1.ThumbSticks.Left.Y > 0f && LastGamePadState1.ThumbSticks.Left.Y <= 0f)) || ((CurrentGamePadState2.DPad.Up == ButtonState.Pressed && LastGamePadState2.DPad.Up == ButtonState.Released) || (CurrentGamePadState2.ThumbSticks.Left.Y > 0f && LastGamePadState2.ThumbSticks.Left.Y <= 0f))) || ((CurrentGamePadState3.DPad.Up == ButtonState.Pressed && LastGamePadState3.DPad.Up == ButtonState.Released) || (CurrentGamePadState3.ThumbSticks.Left.Y > 0f && LastGamePadState3.ThumbSticks.Left.Y <= 0f))) || ((CurrentGamePadState4.DPad.Up == ButtonState.Pressed && LastGamePadState4.DPad.Up == ButtonState.Released) || (CurrentGamePadState4.ThumbSticks.Left.Y > 0f && LastGamePadState4.ThumbSticks.Left.Y <= 0f))))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Mirror of Up, with the stick Y crossing from zero or above to below zero; Right and Left
        /// below apply the same rule on the X axis.
        /// </summary>
        public bool Down
        {
            get
            {
                if (IsNewKeyPress(Keys.Down) || (((((CurrentGamePadState1.DPad.Down == ButtonState.Pressed && LastGamePadState1.DPad.Down == ButtonState.Released) || (CurrentGamePadState1.ThumbSticks.Left.Y < 0f && LastGamePadState1.ThumbSticks.Left.Y >= 0f)) || ((CurrentGamePadState2.DPad.Down == ButtonState.Pressed && LastGamePadState2.DPad.Down == ButtonState.Released) || (CurrentGamePadState2.ThumbSticks.Left.Y < 0f && LastGamePadState2.ThumbSticks.Left.Y >= 0f))) || ((CurrentGamePadState3.DPad.Down == ButtonState.Pressed && LastGamePadState3.DPad.Down == ButtonState.Released) || (CurrentGamePadState3.ThumbSticks.Left.Y < 0f && LastGamePadState3.ThumbSticks.Left.Y >= 0f))) || ((CurrentGamePadState4.DPad.Down == ButtonState.Pressed && LastGamePadState4.DPad.Down == ButtonState.Released) || (CurrentGamePadState4.ThumbSticks.Left.Y < 0f && LastGamePadState4.ThumbSticks.Left.Y >= 0f))))
                {
                    return true;
                }
                return false;
            }
        }

        public bool Right
        {
            get
            {
                if (IsNewKeyPress(Keys.Right) || (((((CurrentGamePadState1.DPad.Right == ButtonState.Pressed && LastGamePadState1.DPad.Right == ButtonState.Released) || (CurrentGamePadState1.ThumbSticks.Left.X > 0f && LastGamePadState1.ThumbSticks.Left.X <= 0f)) || ((CurrentGamePadState2.DPad.Right == ButtonState.Pressed && LastGamePadState2.DPad.Right == ButtonState.Released) || (CurrentGamePadState2.ThumbSticks.Left.X > 0f && LastGamePadState2.ThumbSticks.Left.X <= 0f))) || ((CurrentGamePadState3.DPad.Right == ButtonState.Pressed && LastGamePadState3.DPad.Right == ButtonState.Released) || (CurrentGamePadState3.ThumbSticks.Left.X > 0f && LastGamePadState3.ThumbSticks.Left.X <= 0f))) || ((CurrentGamePadState4.DPad.Right == ButtonState.Pressed && LastGamePadState4.DPad.Right == ButtonState.Released) || (CurrentGamePadState4.ThumbSticks.Left.X > 0f && LastGamePadState4.ThumbSticks.Left.X <= 0f))))
                {
                    return true;
                }
                return false;
            }
        }

        public bool Left
        {
            get
            {
                if (IsNewKeyPress(Keys.Left) || (((((CurrentGamePadState1.DPad.Left == ButtonState.Pressed && LastGamePadState1.DPad.Left == ButtonState.Released) || (CurrentGamePadState1.ThumbSticks.Left.X < 0f && LastGamePadState1.ThumbSticks.Left.X >= 0f)) || ((CurrentGamePadState2.DPad.Left == ButtonState.Pressed && LastGamePadState2.DPad.Left == ButtonState.Released) || (CurrentGamePadState2.ThumbSticks.Left.X < 0f && LastGamePadState2.ThumbSticks.Left.X >= 0f))) || ((CurrentGamePadState3.DPad.Left == ButtonState.Pressed && LastGamePadState3.DPad.Left == ButtonState.Released) || (CurrentGamePadState3.ThumbSticks.Left.X < 0f && LastGamePadState3.ThumbSticks.Left.X >= 0f))) || ((CurrentGamePadState4.DPad.Left == ButtonState.Pressed && LastGamePadState4.DPad.Left == ButtonState.Released) || (CurrentGamePadState4.ThumbSticks.Left.X < 0f && LastGamePadState4.ThumbSticks.Left.X >= 0f))))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Edge-triggered confirm: Space newly pressed, or A moving from Released to Pressed on any
        /// pad slot. Slots blanked by Update hold default states whose buttons read Released in
        /// both snapshots, so they never fire.
        /// </summary>
        public bool Accept
        {
            get
            {
                if (IsNewKeyPress(Keys.Space) || (((((CurrentGamePadState1.Buttons.A == ButtonState.Pressed && LastGamePadState1.Buttons.A == ButtonState.Released) || (CurrentGamePadState2.Buttons.A == ButtonState.Pressed && LastGamePadState2.Buttons.A == ButtonState.Released)) || (CurrentGamePadState3.Buttons.A == ButtonState.Pressed && LastGamePadState3.Buttons.A == ButtonState.Released)) || (CurrentGamePadState4.Buttons.A == ButtonState.Pressed && LastGamePadState4.Buttons.A == ButtonState.Released))))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Cancel, Start and Back share Accept's edge rule. On the keyboard they map to the B key,
        /// Enter and Escape; on pads they map to the B, Start and Back buttons.
        /// </summary>
        public bool Cancel
        {
            get
            {
                if (IsNewKeyPress(Keys.B) || (((((CurrentGamePadState1.Buttons.B == ButtonState.Pressed && LastGamePadState1.Buttons.B == ButtonState.Released) || (CurrentGamePadState2.Buttons.B == ButtonState.Pressed && LastGamePadState2.Buttons.B == ButtonState.Released)) || (CurrentGamePadState3.Buttons.B == ButtonState.Pressed && LastGamePadState3.Buttons.B == ButtonState.Released)) || (CurrentGamePadState4.Buttons.B == ButtonState.Pressed && LastGamePadState4.Buttons.B == ButtonState.Released))))
                {
                    return true;
                }
                return false;
            }
        }

        public bool Start
        {
            get
            {
                if (IsNewKeyPress(Keys.Enter) || (((((CurrentGamePadState1.Buttons.Start == ButtonState.Pressed && LastGamePadState1.Buttons.Start == ButtonState.Released) || (CurrentGamePadState2.Buttons.Start == ButtonState.Pressed && LastGamePadState2.Buttons.Start == ButtonState.Released)) || (CurrentGamePadState3.Buttons.Start == ButtonState.Pressed && LastGamePadState3.Buttons.Start == ButtonState.Released)) || (CurrentGamePadState4.Buttons.Start == ButtonState.Pressed && LastGamePadState4.Buttons.Start == ButtonState.Released))))
                {
                    return true;
                }
                return false;
            }
        }

        public bool Back
        {
            get
            {
                if (IsNewKeyPress(Keys.Escape) || (((((CurrentGamePadState1.Buttons.Back == ButtonState.Pressed && LastGamePadState1.Buttons.Back == ButtonState.Released) || (CurrentGamePadState2.Buttons.Back == ButtonState.Pressed && LastGamePadState2.Buttons.Back == ButtonState.Released)) || (CurrentGamePadState3.Buttons.Back == ButtonState.Pressed && LastGamePadState3.Buttons.Back == ButtonState.Released)) || (CurrentGamePadState4.Buttons.Back == ButtonState.Pressed && LastGamePadState4.Buttons.Back == ButtonState.Released))))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Held check on the right Control key or a left trigger above zero. The pad side reads the
        /// Last snapshots, so it reflects the trigger value from the previous Update rather than
        /// the latest one. RightTrigger does the same with right Shift and the right trigger.
        /// </summary>
        public bool LeftTrigger
        {
            get
            {
                if (CurrentKeyboardState.IsKeyDown(Keys.RightControl) || ((((LastGamePadState1.Triggers.Left > 0f) || (LastGamePadState2.Triggers.Left > 0f)) || (LastGamePadState3.Triggers.Left > 0f)) || (LastGamePadState4.Triggers.Left > 0f)))
                {
                    return true;
                }
                return false;
            }
        }

        public bool RightTrigger
        {
            get
            {
                if (CurrentKeyboardState.IsKeyDown(Keys.RightShift) || ((((LastGamePadState1.Triggers.Right > 0f) || (LastGamePadState2.Triggers.Right > 0f)) || (LastGamePadState3.Triggers.Right > 0f)) || (LastGamePadState4.Triggers.Right > 0f)))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Chooses the logged-in player. Pads are tested in order 1 to 4 for a fresh Start press,
        /// and the first match wins: if pads 2 and 3 press Start on the same frame, playerIndex
        /// becomes 2. Returns the new playerIndex, or 0 when no pad qualified.
        /// </summary>
        public int Login()
        {
            // Cleared first, so any call without a fresh Start press logs the current player out,
            // and the next Update reads all four pads again. While a player is logged in, the
            // other pads are blanked, so only that player's pad can pass the checks below.
            playerIndex = 0;

            if (CurrentGamePadState1.Buttons.Start == ButtonState.Pressed &&
                    LastGamePadState1.Buttons.Start == ButtonState.Released)
            {
                playerIndex = 1;
            }
            else
            {
                if (CurrentGamePadState2.Buttons.Start == ButtonState.Pressed &&
                        LastGamePadState2.Buttons.Start == ButtonState.Released)
                {
                    playerIndex = 2;
                }
                else
                {
                    if (CurrentGamePadState3.Buttons.Start == ButtonState.Pressed &&
                            LastGamePadState3.Buttons.Start == ButtonState.Released)
                    {
                        playerIndex = 3;
                    }
                    else
                    {
                        if (CurrentGamePadState4.Buttons.Start == ButtonState.Pressed &&
                                LastGamePadState4.Buttons.Start == ButtonState.Released)
                        {
                            playerIndex = 4;
                        }
                    }
                }
            }

            return playerIndex;
        }

        /// <summary>
        /// Must run once per frame before any property is read. A second call in the same frame
        /// would copy the just-read state into Last, so presses that began before the first call
        /// would no longer show as edges.
        /// </summary>
        public void Update()
        {
            // The keyboard is read whatever playerIndex holds, so it always acts alongside the
            // logged-in pad.
            LastKeyboardState = CurrentKeyboardState;
            CurrentKeyboardState = Keyboard.GetState();

            //amb un jugador identificat, els altres comandaments no compten
            if (playerIndex == 0 || playerIndex == 1)
            {
                // The old Current becomes Last before the new state is read, giving the
                // edge-triggered properties their two snapshots to compare.
                LastGamePadState1 = CurrentGamePadState1;
                CurrentGamePadState1 = GamePad.GetState(PlayerIndex.One);
            }
            else
            {
                // Both snapshots get the same default state, so this slot yields no input. When
                // the pad is read again after a logout, its first Last is all-released and
                // centred, so a button or stick already held at that moment counts as a new press.
                LastGamePadState1 = CurrentGamePadState1 = new GamePadState();
            }

            // Slots 2 to 4 follow the same rule as slot 1, each with its own pad number.
            if (playerIndex == 0 || playerIndex == 2)
            {
                LastGamePadState2 = CurrentGamePadState2;
                CurrentGamePadState2 = GamePad.GetState(PlayerIndex.Two);
            }
            else
            {
                LastGamePadState2 = CurrentGamePadState2 = new GamePadState();
            }
            if (playerIndex == 0 || playerIndex == 3)
            {
                LastGamePadState3 = CurrentGamePadState3;
                CurrentGamePadState3 = GamePad.GetState(PlayerIndex.Three);
            }
            else
            {
                LastGamePadState3 = CurrentGamePadState3 = new GamePadState();
            }

            if (playerIndex == 0 || playerIndex == 4)
            {
                LastGamePadState4 = CurrentGamePadState4;
                CurrentGamePadState4 = GamePad.GetState(PlayerIndex.Four);
            }
            else
            {
                LastGamePadState4 = CurrentGamePadState4 = new GamePadState();
            }
        }

        /// <summary>
        /// True only on the Update where the key went down; holding it returns false from the next
        /// Update on. The edge-triggered properties rely on this for their keyboard side.
        /// </summary>
        private bool IsNewKeyPress(Keys key)
        {
            return CurrentKeyboardState.IsKeyDown(key) &&
                    LastKeyboardState.IsKeyUp(key);
        }
    }
}
