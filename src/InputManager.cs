/*
 * Polls all four gamepads, the keyboard and the mouse once per game update. It keeps both the
 * newly read state and the state from the previous update, so callers can detect a press as a
 * change between the two. States read before Update has run are default values: every pad is
 * disconnected and nothing is pressed. The previous states stay at those defaults until the second
 * Update. Callers read states through the getters by player index, and ConnectedControllers counts
 * pads from the latest poll.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BingoParty
{
    /// 
    /// Tracks the current and previous gamepad, keyboard and mouse states.
    ///
    public class InputManager : GameComponent, IInputInterface
    {
        public static int REPEAT_DELAY = 300;
        public static float DEAD_ZONE = .25f;

        /// <summary>
        /// There is one last/current pair per player index, so this fixed set of fields covers only
        /// PlayerIndex One through Four.
        /// </summary>
        private GamePadState lastPadState1, lastPadState2, lastPadState3, lastPadState4;
        private GamePadState currentPadState1, currentPadState2, currentPadState3, currentPadState4;

        private KeyboardState lastKeyboardState, currentKeyboardState;

        private MouseState lastMouseState, currentMouseState;

        /// 
        /// Constructor
        ///
        public InputManager(Game game) : base(game)           
        { 
        }

        /// 
        /// Stores the previous input states and reads the new ones.
        /// 
        public override void Update(GameTime gameTime)
        {
            // Update these variables BEFORE we get the new states.           
            lastPadState1 = currentPadState1;
            lastPadState2 = currentPadState2;
            lastPadState3 = currentPadState3;
            lastPadState4 = currentPadState4;

            lastKeyboardState = currentKeyboardState;
            lastMouseState = currentMouseState;

            // The circular dead zone treats both thumbstick axes together and ignores small
            // deflections by their combined distance from centre rather than axis by axis.
            currentPadState1 = GamePad.GetState(PlayerIndex.One, GamePadDeadZone.Circular);
            currentPadState2 = GamePad.GetState(PlayerIndex.Two, GamePadDeadZone.Circular);
            currentPadState3 = GamePad.GetState(PlayerIndex.Three, GamePadDeadZone.Circular);
            currentPadState4 = GamePad.GetState(PlayerIndex.Four, GamePadDeadZone.Circular);

            currentKeyboardState = Keyboard.GetState();
            currentMouseState = Mouse.GetState();

            base.Update(gameTime);
        }

        /// 
        /// Returns the Current Game Pad State of the Player
        /// 
        /// Player Index
        /// the GamePadState
        public GamePadState GetCurrentGamePadState(PlayerIndex index)
        {
            // Any value outside One to Four, such as an integer 7 cast to PlayerIndex, falls
            // through to the default branch and returns player one's state instead of throwing.
            // GetLastGamePadState follows the same rule.
            switch (index)
            {
                case PlayerIndex.One:
                    return currentPadState1;
                case PlayerIndex.Two:
                    return currentPadState2;
                case PlayerIndex.Three:
                    return currentPadState3;
                case PlayerIndex.Four:
                    return currentPadState4;
                default:
                    return currentPadState1;
            }
        }

        /// 
        /// Returns the Last Game Pad State of the Player
        /// 
        /// Player Index
        /// the GamePadState
        public GamePadState GetLastGamePadState(PlayerIndex index)
        {
            switch (index)
            {
                case PlayerIndex.One:
                    return lastPadState1;
                case PlayerIndex.Two:
                    return lastPadState2;
                case PlayerIndex.Three:
                    return lastPadState3;
                case PlayerIndex.Four:
                    return lastPadState4;
                default:
                    return lastPadState1;
            }
        }

        public KeyboardState GetCurrentKeyboardState()
        {
            return currentKeyboardState;
        }

        public KeyboardState GetLastKeyboardState()
        {
            return lastKeyboardState;
        }

        public MouseState GetCurrentMouseState()
        {
            return currentMouseState;
        }

        public MouseState GetLastMouseState()
        {
            return lastMouseState;
        }


        /// <summary>
        /// Counts from the current states only, so the result, 0 to 4, reflects the latest Update.
        /// A pad plugged in since then is not counted until the next poll.
        /// </summary>
        public int ConnectedControllers()
        {
            int count = 0;

            if (currentPadState1.IsConnected)
            {
                count++;
            }

            if (currentPadState2.IsConnected)
            {
                count++;
            }

            if (currentPadState3.IsConnected)
            {
                count++;
            }

            if (currentPadState4.IsConnected)
            {
                count++;
            }

            return count;
        }
    }
}
