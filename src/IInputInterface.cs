/*
 * Gives current and previous states for each gamepad, the keyboard and the mouse, so comparing the
 * two tells a new press from a hold, plus a connected controller count.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace BingoParty
{
    public interface IInputInterface
    {
        GamePadState GetCurrentGamePadState(PlayerIndex index);

        GamePadState GetLastGamePadState(PlayerIndex index);

        KeyboardState GetCurrentKeyboardState();

        KeyboardState GetLastKeyboardState();

        MouseState GetCurrentMouseState();

        MouseState GetLastMouseState();

        int ConnectedControllers();
    }
}
