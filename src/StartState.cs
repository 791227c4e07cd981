/*
 * Brief startup state that sets up a camera and projection, reports the starting-game presence and
 * draws nothing. After 100 milliseconds it pushes the title state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using System.Diagnostics;

namespace BingoParty
{
    public class StartState : BaseState
    {
        private Stopwatch timer;

        public StartState(StateManager newParent)
            : base(newParent)
        {
            camera = new Camera(new Vector3(-15f, 0f, 60f), Quaternion.CreateFromYawPitchRoll(0f, (float)(Math.PI / 2.0), 0f), true);
            projMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(Constants.FIELD_OF_VIEW), parent.Game.GraphicsDevice.Viewport.AspectRatio, Constants.MIN_VIEWING_DEPTH, Constants.MAX_VIEWING_DEPTH);
            timer = new Stopwatch();
            timer.Start();
            SetPresence(GamerPresenceMode.StartingGame);
        }

        public override void Draw()
        {

        }

        public override void Update(GameTime gameTime)
        {
            // Input is still handled during the wait. The delay is measured by the stopwatch
            // started in the constructor, so it counts from construction, not from the first
            // Update.
            HandleInput(gameTime);

            //auto advance
            if (timer.ElapsedMilliseconds >= 100)
            {
                timer.Stop();
                parent.Push(new TitleState(parent));
            }
        }
    }
}
