/*
 * Sets up the full-screen game window and the shared services that the other components look up.
 * The constructor creates every manager and registers most of them twice: as components, so the
 * framework initializes, updates and draws them, and as services under their interface types.
 * Initialize sizes the back buffer to the current display and picks a depth-stencil format with
 * SelectStencilMode. It then adds the state manager and the three particle systems before
 * base.Initialize runs. LoadContent gives each particle system its effect, settings and texture,
 * and Draw clears to the background color before the components draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BingoParty
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Its preferred settings only take effect when ApplyChanges is called in Initialize.
        /// </summary>
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        TextManager text;
        AudioManager audio;
        AssetManager asset;
        StateManager state;
        InputManager input;
        TableManager table;
        /// <summary>
        /// Three separate particle systems, one per effect type, each exposed through its own
        /// service interface so another component can reach a specific one.
        /// </summary>
        ParticleSystem frame;
        ParticleSystem fire;
        ParticleSystem bingo;
        ProfileManager profile;
        GamerServicesComponent gameService;

        public Game1()
        {
            // Created in the constructor so the graphics device exists by the time Initialize
            // reads the display mode from it.
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            state = new StateManager(this);
            input = new InputManager(this);
            audio = new AudioManager(this);
            text = new TextManager(this);
            asset = new AssetManager(this);
            table = new TableManager(this);
            profile = new ProfileManager(this);
            frame = new ParticleSystem(this);
            fire = new ParticleSystem(this);
            bingo = new ParticleSystem(this);
            gameService = new GamerServicesComponent(this);

            // As a component, each manager gets its Initialize and Update calls, and Draw for
            // drawable ones; as a service, other components can find it by interface.
            // TableManager's Initialize looks up IAssetInterface, so the asset service must be
            // registered before base.Initialize runs.
            Components.Add(input);
            Services.AddService(typeof(IInputInterface), input);

            Components.Add(audio);
            Services.AddService(typeof(IAudioInterface), audio);

            Components.Add(text);
            Services.AddService(typeof(ITextInterface), text);

            Components.Add(asset);
            Services.AddService(typeof(IAssetInterface), asset);
            
            Components.Add(table);
            Services.AddService(typeof(ITableInterface), table);

            Components.Add(profile);
            Services.AddService(typeof(IProfileInterface), profile);

            Components.Add(gameService);
            // Registered under the general IGameComponent type, so a service lookup for that type
            // returns the gamer services component.
            Services.AddService(typeof(IGameComponent), gameService);
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // The back buffer takes the display mode's own width and height, so a 1920x1080
            // display gets a 1920x1080 buffer; none of these settings apply until ApplyChanges
            // below.
            graphics.PreferredDepthStencilFormat = SelectStencilMode();
            graphics.PreferredBackBufferHeight = graphics.GraphicsDevice.DisplayMode.Height;
            graphics.PreferredBackBufferWidth = graphics.GraphicsDevice.DisplayMode.Width;
            graphics.PreferMultiSampling = true;
            graphics.ApplyChanges();

            // Components added here, before base.Initialize, are still initialized along with
            // those added in the constructor.
            Components.Add(state);

            Components.Add(frame);
            Services.AddService(typeof(IFrameInterface), frame);
            
            Components.Add(fire);
            Services.AddService(typeof(IFireInterface), fire);

            Components.Add(bingo);
            Services.AddService(typeof(IBingoInterface), bingo);

            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            //set up the particles on the title screen
            frame.LoadSettings(ParticleType.CHASE, asset.LoadParticleEffect(), asset.LoadParticle(ParticleType.CHASE), asset.LoadParticleTexture(ParticleType.CHASE));
            // Each system takes its effect from LoadParticleEffect but gets the particle settings
            // and texture for its own ParticleType, so the three behave and look different.
            fire.LoadSettings(ParticleType.FIRE, asset.LoadParticleEffect(), asset.LoadParticle(ParticleType.FIRE), asset.LoadParticleTexture(ParticleType.FIRE));
            bingo.LoadSettings(ParticleType.RAT, asset.LoadParticleEffect(), asset.LoadParticle(ParticleType.RAT), asset.LoadParticleTexture(ParticleType.RAT));
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Clearing first means any part of the screen the table texture does not cover shows
            // the background color.
            graphics.GraphicsDevice.Clear(Constants.BACKGROUND_COLOR);
            
            base.Draw(gameTime);
        }

        /// <summary>
        /// Tests depth-stencil formats from most to least preferred against the current display
        /// format, used as both the adapter and the render format, and returns the first one the
        /// hardware accepts. For example, an adapter that rejects both 24-bit-depth, 8-bit-stencil
        /// formats but accepts Depth24Stencil4 yields Depth24Stencil4. If none match, Unknown is
        /// returned.
        /// </summary>
        DepthFormat SelectStencilMode()
        {
            GraphicsAdapter gAdapter = GraphicsAdapter.DefaultAdapter;
            SurfaceFormat format = gAdapter.CurrentDisplayMode.Format;
            // Check stencil formats in order of preference.
            if (gAdapter.CheckDepthStencilMatch(DeviceType.Hardware, format,
                                                format, DepthFormat.Depth24Stencil8))
                return DepthFormat.Depth24Stencil8;
            else if (gAdapter.CheckDepthStencilMatch(DeviceType.Hardware, format,
                                                     format, DepthFormat.Depth24Stencil8Single))
                return DepthFormat.Depth24Stencil8Single;
            else if (gAdapter.CheckDepthStencilMatch(DeviceType.Hardware, format,
                                                     format, DepthFormat.Depth24Stencil4))
                return DepthFormat.Depth24Stencil4;
            else if (gAdapter.CheckDepthStencilMatch(DeviceType.Hardware, format,
                                                     format, DepthFormat.Depth15Stencil1))
                return DepthFormat.Depth15Stencil1;
            else
                return DepthFormat.Unknown;
        }
    }
}
