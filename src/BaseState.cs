/*
 * Defines the base of every game state. The constructor pulls the shared services from the game's
 * service container, sets up a default camera and projection, and records the current player.
 * Subclasses supply Update and Draw. HandleInput turns that player's gamepad state into at most
 * one Button_*_Pressed call per call, and subclasses override those handlers to react. Triggers
 * and directions repeat while held, paced by one shared stopwatch.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using System.Diagnostics;

namespace BingoParty {
    public abstract partial class BaseState {
        /// <summary>
        /// Static, so every state uses the same two fonts.
        /// </summary>
        protected static FontType defaultFont;
        protected static FontType defaultTitleFont;
        protected Camera camera;
        protected Matrix projMatrix;
        protected Matrix viewMatrix;
        protected StateManager parent;
        protected IInputInterface input;
        protected IAudioInterface audio;
        protected ITextInterface text;
        protected IAssetInterface asset;
        protected ITableInterface table;
        protected IFrameInterface frame;
        protected IFireInterface fire;
        protected IBingoInterface bingo;
        protected IProfileInterface profile;
        protected IGraphicsDeviceService graphics;
        /// <summary>
        /// Current and previous gamepad snapshots of currentPlayer, refreshed by each HandleInput;
        /// a press is a button that is down in the first and up in the second.
        /// </summary>
        protected GamePadState currentGamepadState;
        protected GamePadState lastGamepadState;
        /// <summary>
        /// Captured once in the constructor, so a state keeps the player it was created for.
        /// </summary>
        protected SignedInGamer currentPlayer;
        /// <summary>
        /// Paces auto-repeat for all repeating inputs together, so any repeat press restarts the
        /// delay for every one of them.
        /// </summary>
        protected Stopwatch buttonRepeat;

        public BaseState(StateManager newParent) {
            parent = newParent;
            // Services are looked up by interface type. GetService returns null for an
            // unregistered type, and the cast passes that null through.
            input = (IInputInterface)parent.Game.Services.GetService(typeof(IInputInterface));
            audio = (IAudioInterface)parent.Game.Services.GetService(typeof(IAudioInterface));
            text = (ITextInterface)parent.Game.Services.GetService(typeof(ITextInterface));
            graphics = (IGraphicsDeviceService)parent.Game.Services.GetService(typeof(IGraphicsDeviceService));
            asset = (IAssetInterface)parent.Game.Services.GetService(typeof(IAssetInterface));
            frame = (IFrameInterface)parent.Game.Services.GetService(typeof(IFrameInterface));
            table = (ITableInterface)parent.Game.Services.GetService(typeof(ITableInterface));
            fire = (IFireInterface)parent.Game.Services.GetService(typeof(IFireInterface));
            bingo = (IBingoInterface)parent.Game.Services.GetService(typeof(IBingoInterface));
            profile = (IProfileInterface)parent.Game.Services.GetService(typeof(IProfileInterface));

            camera = new Camera(new Vector3(0f, 0f, 60f), Quaternion.CreateFromYawPitchRoll(0.0f, (float)Math.PI / 2.0f, 0.0f), true);
            // Perspective projection using the configured field of view in degrees, the viewport's
            // aspect ratio and the near and far depth limits.
            projMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(Constants.FIELD_OF_VIEW), parent.Game.GraphicsDevice.Viewport.AspectRatio, Constants.MIN_VIEWING_DEPTH, Constants.MAX_VIEWING_DEPTH);
            
            // profile is dereferenced here, so IProfileInterface must be registered before any
            // state is constructed.
            currentPlayer = profile.CurrentPlayer();

            // Created stopped, so ElapsedMilliseconds stays 0 and a held input cannot repeat until
            // a first press starts the stopwatch.
            buttonRepeat = new Stopwatch();
        }

        public abstract void Update(GameTime gameTime);

        public abstract void Draw();

        public virtual void LeaveState() { }

        public virtual void EnterState() { }

        /// <summary>
        /// Returns without reading input when the game window is not active or no player is
        /// recorded.
        /// </summary>
        public virtual void HandleInput(GameTime gameTime) {
            if (!parent.Game.IsActive) {
                return;
            }

            if (currentPlayer == null) {
                return;
            }

            currentGamepadState = input.GetCurrentGamePadState(currentPlayer.PlayerIndex);
            lastGamepadState = input.GetLastGamePadState(currentPlayer.PlayerIndex);

            // The else-if chain fires at most one handler per call, with A highest and right
            // lowest; if A and B are pressed in the same frame, only A is handled.
            if (currentGamepadState.IsButtonDown(Buttons.A) && !lastGamepadState.IsButtonDown(Buttons.A)) {
                Button_A_Pressed();
            } else if (currentGamepadState.IsButtonDown(Buttons.B) && !lastGamepadState.IsButtonDown(Buttons.B)) {
                Button_B_Pressed();
            } else if (currentGamepadState.IsButtonDown(Buttons.X) && !lastGamepadState.IsButtonDown(Buttons.X)) {
                Button_X_Pressed();
            } else if (currentGamepadState.IsButtonDown(Buttons.Y) && !lastGamepadState.IsButtonDown(Buttons.Y)) {
                Button_Y_Pressed();
            } else if (currentGamepadState.IsButtonDown(Buttons.Start) && !lastGamepadState.IsButtonDown(Buttons.Start)) {
                Button_Start_Pressed();
            } else if (currentGamepadState.IsButtonDown(Buttons.Back) && !lastGamepadState.IsButtonDown(Buttons.Back)) {
                Button_Back_Pressed();
            } else if (currentGamepadState.IsButtonDown(Buttons.LeftStick) && !lastGamepadState.IsButtonDown(Buttons.LeftStick)) {
                Button_Left_Stick_Pressed();
            } else if (currentGamepadState.IsButtonDown(Buttons.RightStick) && !lastGamepadState.IsButtonDown(Buttons.RightStick)) {
                Button_Right_Stick_Pressed();
            } else if ((currentGamepadState.IsButtonDown(Buttons.LeftTrigger) && buttonRepeat.ElapsedMilliseconds >= InputManager.REPEAT_DELAY) || (currentGamepadState.IsButtonDown(Buttons.LeftTrigger) && !lastGamepadState.IsButtonDown(Buttons.LeftTrigger))) {
                buttonRepeat.Reset();
                buttonRepeat.Start();
                Button_Left_Trigger_Pressed();
            } else if ((currentGamepadState.IsButtonDown(Buttons.RightTrigger) && buttonRepeat.ElapsedMilliseconds >= InputManager.REPEAT_DELAY) || (currentGamepadState.IsButtonDown(Buttons.RightTrigger) && !lastGamepadState.IsButtonDown(Buttons.RightTrigger))) {
                buttonRepeat.Reset();
                buttonRepeat.Start();
                Button_Right_Trigger_Pressed();
            } else if (currentGamepadState.IsButtonDown(Buttons.LeftShoulder) && !lastGamepadState.IsButtonDown(Buttons.LeftShoulder)) {
                Button_Left_Bumper_Pressed();
            } else if (currentGamepadState.IsButtonDown(Buttons.RightShoulder) && !lastGamepadState.IsButtonDown(Buttons.RightShoulder)) {
                Button_Right_Bumper_Pressed();
            } else if ((((currentGamepadState.ThumbSticks.Left.Y < -InputManager.DEAD_ZONE) || currentGamepadState.IsButtonDown(Buttons.DPadDown)) && (buttonRepeat.ElapsedMilliseconds >= InputManager.REPEAT_DELAY)) || (currentGamepadState.IsButtonDown(Buttons.DPadDown) && !lastGamepadState.IsButtonDown(Buttons.DPadDown)) || ((currentGamepadState.ThumbSticks.Left.Y < -InputManager.DEAD_ZONE) && (lastGamepadState.ThumbSticks.Left.Y >= -InputManager.DEAD_ZONE))) {
                buttonRepeat.Reset();
                buttonRepeat.Start();
                Button_Down_Pressed();
            } else if ((((currentGamepadState.ThumbSticks.Left.Y > InputManager.DEAD_ZONE) || currentGamepadState.IsButtonDown(Buttons.DPadUp)) && (buttonRepeat.ElapsedMilliseconds >= InputManager.REPEAT_DELAY)) || (currentGamepadState.IsButtonDown(Buttons.DPadUp) && !lastGamepadState.IsButtonDown(Buttons.DPadUp)) || ((currentGamepadState.ThumbSticks.Left.Y > InputManager.DEAD_ZONE) && (lastGamepadState.ThumbSticks.Left.Y <= InputManager.DEAD_ZONE))) {
                buttonRepeat.Reset();
                buttonRepeat.Start();
                Button_Up_Pressed();
            } else if ((((currentGamepadState.ThumbSticks.Left.X < -InputManager.DEAD_ZONE) || currentGamepadState.IsButtonDown(Buttons.DPadLeft)) && (buttonRepeat.ElapsedMilliseconds >= InputManager.REPEAT_DELAY)) || (currentGamepadState.IsButtonDown(Buttons.DPadLeft) && !lastGamepadState.IsButtonDown(Buttons.DPadLeft)) || ((currentGamepadState.ThumbSticks.Left.X < -InputManager.DEAD_ZONE) && (lastGamepadState.ThumbSticks.Left.X >= -InputManager.DEAD_ZONE))) {
                buttonRepeat.Reset();
                buttonRepeat.Start();
                Button_Left_Pressed();
            } else if ((((currentGamepadState.ThumbSticks.Left.X > InputManager.DEAD_ZONE) || currentGamepadState.IsButtonDown(Buttons.DPadRight)) && (buttonRepeat.ElapsedMilliseconds >= InputManager.REPEAT_DELAY)) || (currentGamepadState.IsButtonDown(Buttons.DPadRight) && !lastGamepadState.IsButtonDown(Buttons.DPadRight)) || ((currentGamepadState.ThumbSticks.Left.X > InputManager.DEAD_ZONE) && (lastGamepadState.ThumbSticks.Left.X <= InputManager.DEAD_ZONE))) {
                
                buttonRepeat.Reset();
                buttonRepeat.Start();
                Button_Right_Pressed();
            }
        }

        public virtual void Button_A_Pressed() { }

        public virtual void Button_B_Pressed() { }

        public virtual void Button_X_Pressed() { }

        public virtual void Button_Y_Pressed() { }

        /// <summary>
        /// Start acts as A and Back acts as B unless a subclass overrides these.
        /// </summary>
        public virtual void Button_Start_Pressed() {
            Button_A_Pressed();
        }

        public virtual void Button_Back_Pressed() {
            Button_B_Pressed();
        }

        public virtual void Button_Left_Trigger_Pressed() { }

        public virtual void Button_Right_Trigger_Pressed() { }

        public virtual void Button_Left_Stick_Pressed() { }

        public virtual void Button_Right_Stick_Pressed() { }

        public virtual void Button_Left_Bumper_Pressed() { }

        public virtual void Button_Right_Bumper_Pressed() { }

        public virtual void Button_Up_Pressed() { }

        public virtual void Button_Down_Pressed() { }

        public virtual void Button_Left_Pressed() { }

        public virtual void Button_Right_Pressed() { }

        /// <summary>
        /// Applies to every signed-in gamer, not only currentPlayer.
        /// </summary>
        public void SetPresence(GamerPresenceMode newMode) {
            foreach (SignedInGamer gamer in SignedInGamer.SignedInGamers) {
                gamer.Presence.PresenceMode = newMode;
            }
        }

        /// <summary>
        /// Same as above, but also sets the numeric PresenceValue.
        /// </summary>
        public void SetPresence(GamerPresenceMode newMode, int newValue) {
            foreach (SignedInGamer gamer in SignedInGamer.SignedInGamers) {
                gamer.Presence.PresenceMode = newMode;
                gamer.Presence.PresenceValue = newValue;
            }
        }

        public virtual void Dispose() { }
    }
}
