/*
 * Shows the logo as a timed splash: one second fading in, one second at full alpha, one second
 * fading out, then a push to TitleVideoState. fadeState records the phase, and Update advances it
 * each time the stopwatch passes 1000 ms, restarting the stopwatch. Draw derives the logo's alpha
 * from the phase and the elapsed time. No input is read.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Diagnostics;

namespace BingoParty {
    public class TitleState : BaseState {
        private Stopwatch timer;
        /// <summary>
        /// 0 means fading in, 1 means pausing, and 2 means fading out.
        /// </summary>
        private int fadeState;
        private MenuOption logo;

        public TitleState(StateManager newParent)
            : base(newParent) {
            fadeState = 0;

            timer = new Stopwatch();
            timer.Start();

            SetPresence(GamerPresenceMode.StartingGame);

            logo = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE), asset.LoadTexture(AssetManager.TEXTURE_LOGO), Constants.INSTRUCTION_POSITION, asset);
        }

        public override void Draw() {
            // Create the camera's matrices

            if (camera.isOrbit) {
                viewMatrix = Matrix.CreateFromQuaternion(camera.getRotation()) *
                                Matrix.CreateTranslation(-camera.getPosition());
            } else {
                viewMatrix = Matrix.CreateLookAt(camera.getPosition(),
                                             camera.getPosition() +
                                             camera.getHeading(),
                                             camera.getUp());
            }

            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
            graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
            graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

            // Alpha follows the elapsed milliseconds within the phase: 250 ms into fading in gives
            // 0.25, and 250 ms into fading out gives 0.75.
            switch (fadeState) {
                case 0:
                    // Fade in
                    logo.Draw(viewMatrix, projMatrix, false, timer.ElapsedMilliseconds / 1000.0f);
                    break;
                case 2:
                    // Fade out
                    logo.Draw(viewMatrix, projMatrix, false, 1.0f - timer.ElapsedMilliseconds / 1000.0f);
                    break;
                case 1:
                default:
                    // Pause
                    logo.Draw(viewMatrix, projMatrix, false, 1.0f);
                    break;
            }

            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
        }

        public override void Update(GameTime gameTime) {
            // Restarting before the switch gives each phase its own full second.
            if (timer.ElapsedMilliseconds >= 1000) {
                timer.Reset();
                timer.Start();

                switch (fadeState) {
                    case 0:
                        // Fade in into pause
                        fadeState++;
                        break;
                    case 1:
                        // Pause into fade out
                        fadeState++;
                        break;
                    case 2:
                        // Fade out
                        // End of title display, go to the attract mode
                        timer.Stop();
                        // The timer was just restarted and then stopped, so its elapsed time stays
                        // under 1000 and this push happens only once.
                        parent.Push(new TitleVideoState(parent));
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
