using System;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace BingoParty
{
    public abstract partial class BaseState
    {
        public IGraphicsDeviceService graphics;
        public IAssetInterface asset;
        public IInputInterface input;
        public IAudioInterface audio;
        public IMetatileInterface metatile;

        protected StateManager parent;

        public Camera camera;
        public Matrix viewMatrix, projMatrix;
        public static Matrix fontMatrix;
        static ContentManager content;

        public GamePadState currentGamepadState, lastGamepadState;

        
        protected static SpriteFont defaultFont;
        protected static SpriteFont defaultTitleFont;

        public BaseState(StateManager newParent)
        {
            parent = newParent;

            graphics = (IGraphicsDeviceService)parent.Game.Services.GetService(typeof(IGraphicsDeviceService));
            asset = (IAssetInterface)parent.Game.Services.GetService(typeof(IAssetInterface));
            input = (IInputInterface)parent.Game.Services.GetService(typeof(IInputInterface));
            audio = (IAudioInterface)parent.Game.Services.GetService(typeof(IAudioInterface));
            metatile = (IMetatileInterface)parent.Game.Services.GetService(typeof(IMetatileInterface));

            camera = new Camera();

            projMatrix = Matrix.CreatePerspectiveFieldOfView(Constants.TARGET_FOV, graphics.GraphicsDevice.Viewport.AspectRatio, 1, 500);

            fontMatrix = Matrix.Identity *
                Matrix.CreateFromQuaternion(Quaternion.CreateFromYawPitchRoll(MathHelper.PiOver2, 0, 0)) *
                Matrix.CreateTranslation(new Vector3(0, -Constants.CARD_FONT * 20, 0));

            if (content == null)
            {
                content = new ContentManager(parent.Game.Services, "Content");
            }

            defaultFont = content.Load<SpriteFont>("font");
            defaultTitleFont = content.Load<SpriteFont>("title_font");

            SetPresence(GamerPresenceMode.AtMainMenu);
        }

        public virtual bool Contains(Type query)
        {
            return GetType().Equals(query);
        }

        public abstract void Draw();


        public abstract void Update(GameTime gameTime);

        public virtual void HandleInput(GameTime gameTime) { }

        public void SetPresence(GamerPresenceMode gamerPresenceMode)
        {
            if (Gamer.SignedInGamers[PlayerIndex.One] != null)
            {
                Gamer.SignedInGamers[PlayerIndex.One].Presence.PresenceMode = gamerPresenceMode;
            }

            if (Gamer.SignedInGamers[PlayerIndex.Two] != null)
            {
                Gamer.SignedInGamers[PlayerIndex.Two].Presence.PresenceMode = gamerPresenceMode;
            }

            if (Gamer.SignedInGamers[PlayerIndex.Three] != null)
            {
                Gamer.SignedInGamers[PlayerIndex.Three].Presence.PresenceMode = gamerPresenceMode;
            }

            if (Gamer.SignedInGamers[PlayerIndex.Four] != null)
            {
                Gamer.SignedInGamers[PlayerIndex.Four].Presence.PresenceMode = gamerPresenceMode;
            }
        }
    }
}
