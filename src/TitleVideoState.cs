/*
 * Plays a short muted title video on a model in front of the camera, then moves on to the
 * selection state after three seconds or as soon as any player presses a button. The constructor
 * starts the stopwatch and the playback together, so Update's 1250 ms sound cue and 3000 ms cutoff
 * are measured from when the state is created. Draw copies the player's current frame onto the
 * screen model on every frame. HandleInput runs at the start of each Update, so a button press can
 * switch states before the timers are checked.
 */
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BingoParty {
    public class TitleVideoState : BaseState {

        private Stopwatch timer;
        private MenuOption videoScreen;
        private Video logo;
        private VideoPlayer player;
        /// <summary>
        /// True until Draw first shows the video screen, then stays false for the rest of the
        /// state's life.
        /// </summary>
        private bool stopped;
        /// <summary>
        /// Makes the intro sound fire only once, even though Update keeps seeing elapsed times past
        /// 1250 ms on later frames.
        /// </summary>
        private bool soundPlayed;

        public TitleVideoState(StateManager newParent)
            :base(newParent) {
            soundPlayed = false;
            stopped = true;
            timer = new Stopwatch();
            timer.Start();

            SetPresence(GamerPresenceMode.StartingGame);
            logo = asset.LoadVideo();
            player = new VideoPlayer();
            // Playback is silent; the sounds heard in this state come from audio.PlaySound in
            // Update and HandleInput.
            player.IsMuted = true;
            player.Play(logo);
            videoScreen = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE),Constants.INSTRUCTION_POSITION,asset);
            videoScreen.isKeyed = true;
        }

        public override void Draw() {
            if (camera.isOrbit)
                viewMatrix = Matrix.CreateFromQuaternion(camera.getRotation()) * Matrix.CreateTranslation(-camera.getPosition());
            else
                viewMatrix = Matrix.CreateLookAt(camera.getPosition(), camera.getPosition() + camera.getHeading(), camera.getUp());

            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
            graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
            graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

            videoScreen.Texture = player.GetTexture();
            // The screen stays hidden until playback has passed 100 ms. Once it has been drawn,
            // stopped is false and later frames draw it whatever the play position.
            if (!stopped || player.PlayPosition.TotalMilliseconds > 100) {
                videoScreen.Draw(viewMatrix, projMatrix, false, 1.0f);
                stopped = false;
            }

            // Blending is switched off again so that draws after this state do not inherit it.
            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
        }

        public override void Update(GameTime gameTime) {
            HandleInput();
            if (!soundPlayed && timer.ElapsedMilliseconds >= 1250) {
                soundPlayed = true;
                audio.PlaySound("intro");
            }

            // The stopwatch and the video are both stopped before the selection state is pushed.
            if (timer.ElapsedMilliseconds >= 3000) {
                timer.Stop();
                player.Stop();
                parent.Push(new SelectState(parent));
            }
        }

        public void HandleInput() {
            for (int i = 0; i < 4; i++) {
                currentGamepadState = input.GetCurrentGamePadState((PlayerIndex)i);
                lastGamepadState = input.GetLastGamePadState((PlayerIndex)i);
                // A button counts only on the frame it goes from up to down, so a button already
                // held when the title appears does not skip it.
                if ((currentGamepadState.IsButtonDown(Buttons.A) && lastGamepadState.IsButtonUp(Buttons.A)) ||
                    (currentGamepadState.IsButtonDown(Buttons.B) && lastGamepadState.IsButtonUp(Buttons.B)) ||
                    (currentGamepadState.IsButtonDown(Buttons.X) && lastGamepadState.IsButtonUp(Buttons.X)) ||
                    (currentGamepadState.IsButtonDown(Buttons.Y) && lastGamepadState.IsButtonUp(Buttons.Y)) ||
                    (currentGamepadState.IsButtonDown(Buttons.Back) && lastGamepadState.IsButtonUp(Buttons.Back)) ||
                    (currentGamepadState.IsButtonDown(Buttons.Start) && lastGamepadState.IsButtonUp(Buttons.Start)) ||
                    (currentGamepadState.IsButtonDown(Buttons.LeftShoulder) && lastGamepadState.IsButtonUp(Buttons.LeftShoulder)) ||
                    (currentGamepadState.IsButtonDown(Buttons.LeftStick) && lastGamepadState.IsButtonUp(Buttons.LeftStick)) ||
                    (currentGamepadState.IsButtonDown(Buttons.LeftTrigger) && lastGamepadState.IsButtonUp(Buttons.LeftTrigger)) ||
                    (currentGamepadState.IsButtonDown(Buttons.RightShoulder) && lastGamepadState.IsButtonUp(Buttons.RightShoulder)) ||
                    (currentGamepadState.IsButtonDown(Buttons.RightStick) && lastGamepadState.IsButtonUp(Buttons.RightStick)) ||
                    (currentGamepadState.IsButtonDown(Buttons.RightTrigger) && lastGamepadState.IsButtonUp(Buttons.RightTrigger))) {
                        audio.PlaySound("select");
                        player.Stop();
                        parent.Push(new SelectState(parent));
                        // Returning ends the loop, so one call pushes a single SelectState even
                        // when several pads pressed a button this frame.
                        return;
                }
            }
        }
    }
}
