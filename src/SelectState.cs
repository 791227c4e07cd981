/*
 * Runs the press-start screen. It shows the title model, fades a "Press Start" label and its
 * background in and out each second, and waits for a gamepad's A or Start press. The constructor
 * starts the timer, the music and the camera. Update checks input and then flips the fade
 * direction once the timer passes a second, while Draw turns the elapsed time into the label's
 * alpha. A press from a signed-in player pushes the storage state for that gamer; otherwise the
 * sign-in guide opens.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BingoParty
{
    public class SelectState : BaseState
    {
        private Stopwatch timer;

        private MenuOption logo, title, titleBackground;

        private bool fadeIn;

        public SelectState(StateManager newParent) : base(newParent)
        {
            timer = new Stopwatch();
            timer.Start();

            fadeIn = true;

            SetPresence(GamerPresenceMode.StartingGame);

            logo = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE), asset.LoadTexture(AssetManager.TEXTURE_TITLE), Constants.INSTRUCTION_POSITION, asset);
            title = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultTitleFont, 512, 128, 2.5f, Constants.MENU_TITLE_SIZE, "Press Start", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Constants.PRESS_START_POSITION, asset);
            titleBackground = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_TITLE_BACKGROUND), Constants.PRESS_START_POSITION, asset);

            camera = new Camera(new Vector3(0, 0, 60f), Quaternion.CreateFromYawPitchRoll(0, MathHelper.PiOver2, 0), true);

            audio.StartMusic();
        }

        public override void Draw()
        {
            // Orbit cameras build the view from their rotation followed by the inverse of their
            // position. Other cameras look along their heading from their position.
            if (camera.isOrbit)
            {
                viewMatrix = Matrix.CreateFromQuaternion(camera.getRotation()) * Matrix.CreateTranslation(-camera.getPosition());
            }
            else
            {
                viewMatrix = Matrix.CreateLookAt(camera.getPosition(), camera.getPosition() + camera.getHeading(), camera.getUp());
            }

            // Blending is turned on only for these draws so the fading alpha shows, and it is
            // switched off again afterwards for later drawing.
            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
            graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
            graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

            logo.Draw(viewMatrix, projMatrix, false, false);

            // Alpha follows the timer: 250 ms into a fade-in gives 0.25, and 250 ms into a
            // fade-out gives 0.75.
            if (fadeIn)
            {
                titleBackground.Draw(viewMatrix, projMatrix, false, timer.ElapsedMilliseconds / 1000f);
                title.Draw(viewMatrix, projMatrix, false, timer.ElapsedMilliseconds / 1000f);
            }
            else
            {
                titleBackground.Draw(viewMatrix, projMatrix, false, 1 - (timer.ElapsedMilliseconds / 1000f));
                title.Draw(viewMatrix, projMatrix, false, 1 - (timer.ElapsedMilliseconds / 1000f));
            }

            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
        }
        
        public override void Update(GameTime gameTime)
        {
            HandleInput(gameTime);

            // Restarting the stopwatch and flipping fadeIn every 1000 ms produces a two-second
            // in-and-out pulse.
            if (timer.ElapsedMilliseconds >= 1000)
            {
                timer.Reset();
                timer.Start();
                fadeIn = !fadeIn;
            }
        }

        public override void HandleInput(GameTime gameTime)
        {
            // Input is ignored while the game is not the active window.
            if (!parent.Game.IsActive)
            {
                return;
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    currentGamepadState = input.GetCurrentGamePadState((PlayerIndex)i);
                    lastGamepadState = input.GetLastGamePadState((PlayerIndex)i);

                    // Presses are edge-triggered: a button counts only when it is down now and was
                    // up on the previous poll, so holding A does not repeat.
                    if ((currentGamepadState.IsButtonDown(Buttons.A) && lastGamepadState.IsButtonUp(Buttons.A)) ||
                        (currentGamepadState.IsButtonDown(Buttons.Start) && lastGamepadState.IsButtonUp(Buttons.Start)))
                    {
                        audio.PlaySound("select");

                        // A pad with no signed-in gamer opens the one-pane sign-in guide instead,
                        // and only if the guide is not already showing.
                        if (Gamer.SignedInGamers[(PlayerIndex)i] != null)
                        {
                            parent.Push(new StorageState(parent, Gamer.SignedInGamers[(PlayerIndex)i]));
                        }
                        else
                        {
                            if (!Guide.IsVisible)
                            {
                                Guide.ShowSignIn(1, false);
                            }
                        }
                        // Returning here means only the first pad found pressing in this update is
                        // handled.
                        return;
                    }
                }
            }
        }
    }
}
