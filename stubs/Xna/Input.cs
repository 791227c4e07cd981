// Stand-in for XNA Framework 3.1: input. Player one's pad is typed on standard input, one word a
// line (A B X Y Start Back LeftShoulder RightShoulder LeftTrigger RightTrigger LeftStick RightStick
// Up Down Left Right; Up/Down/Left/Right are the DPad). Each word presses its button for one Update,
// then the pad reads released for at least one Update. Pads two to four are not connected; the
// keyboard and mouse read nothing.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.Input
{
    [Flags]
    public enum Buttons
    {
        DPadUp = 1 << 0,
        DPadDown = 1 << 1,
        DPadLeft = 1 << 2,
        DPadRight = 1 << 3,
        Start = 1 << 4,
        Back = 1 << 5,
        LeftStick = 1 << 6,
        RightStick = 1 << 7,
        LeftShoulder = 1 << 8,
        RightShoulder = 1 << 9,
        A = 1 << 10,
        B = 1 << 11,
        X = 1 << 12,
        Y = 1 << 13,
        LeftTrigger = 1 << 14,
        RightTrigger = 1 << 15,
    }

    public enum GamePadDeadZone
    {
        Circular,
    }

    public struct GamePadThumbSticks
    {
        public Vector2 Left { get { return Vector2.Zero; } }
    }

    public struct GamePadState
    {
        readonly Buttons buttons;
        readonly bool connected;

        internal GamePadState(Buttons buttons, bool connected)
        {
            this.buttons = buttons;
            this.connected = connected;
        }

        public bool IsConnected { get { return connected; } }
        public GamePadThumbSticks ThumbSticks { get { return new GamePadThumbSticks(); } }

        public bool IsButtonDown(Buttons button)
        {
            return button != 0 && (buttons & button) == button;
        }

        public bool IsButtonUp(Buttons button)
        {
            return !IsButtonDown(button);
        }
    }

    public static class GamePad
    {
        static readonly Dictionary<string, Buttons> words = new Dictionary<string, Buttons>(StringComparer.OrdinalIgnoreCase)
        {
            { "A", Buttons.A }, { "B", Buttons.B }, { "X", Buttons.X }, { "Y", Buttons.Y },
            { "Start", Buttons.Start }, { "Back", Buttons.Back },
            { "LeftShoulder", Buttons.LeftShoulder }, { "RightShoulder", Buttons.RightShoulder },
            { "LeftTrigger", Buttons.LeftTrigger }, { "RightTrigger", Buttons.RightTrigger },
            { "LeftStick", Buttons.LeftStick }, { "RightStick", Buttons.RightStick },
            { "Up", Buttons.DPadUp }, { "Down", Buttons.DPadDown },
            { "Left", Buttons.DPadLeft }, { "Right", Buttons.DPadRight },
        };

        /// <summary>The button held down for the current Update (0 = none).</summary>
        static Buttons pressed;

        /// <summary>True while a typed word holds a button down.</summary>
        internal static bool Pressing { get { return pressed != 0; } }

        /// <summary>
        /// Called once a frame before Update: releases a held button, or else takes the next typed
        /// line (offered to StandIn.LineHook first) and presses its button for this frame.
        /// </summary>
        internal static void Step()
        {
            if (pressed != 0)
            {
                pressed = 0;
                return;
            }
            string line;
            if (!StandIn.Lines.TryDequeue(out line)) return;
            Func<string, bool> hook = StandIn.LineHook;
            if (hook != null && hook(line)) return;
            Buttons button;
            if (words.TryGetValue(line, out button)) pressed = button;
            else StandIn.Write("unknown word: " + line);
        }

        /// <summary>A new game starts with the pad released.</summary>
        internal static void Release()
        {
            pressed = 0;
        }

        public static GamePadState GetState(PlayerIndex playerIndex, GamePadDeadZone deadZoneMode)
        {
            if (playerIndex != PlayerIndex.One) return new GamePadState();
            return new GamePadState(pressed, true);
        }
    }

    public struct KeyboardState
    {
    }

    public static class Keyboard
    {
        public static KeyboardState GetState()
        {
            return new KeyboardState();
        }
    }

    public struct MouseState
    {
    }

    public static class Mouse
    {
        public static MouseState GetState()
        {
            return new MouseState();
        }
    }
}
