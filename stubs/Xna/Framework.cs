// Stand-in for XNA Framework 3.1: the game loop, components, services and game time.
// Run() reads the pad from standard input and ticks Update and Draw at a fixed 60 Hz in real time
// until Exit() is called or standard input has ended; after each Draw whose shown text changed, a
// `screen:` line is written. Tick() and RunOneFrame() let a test drive the game frame by frame.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex
    {
        One = 0,
        Two = 1,
        Three = 2,
        Four = 3,
    }

    public class GameTime
    {
        internal GameTime(TimeSpan elapsedGameTime)
        {
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan ElapsedGameTime { get; private set; }
    }

    public interface IGameComponent
    {
        void Initialize();
    }

    public class GameComponent : IGameComponent
    {
        public GameComponent(Game game)
        {
            Game = game;
        }

        public Game Game { get; private set; }

        public virtual void Initialize()
        {
        }

        public virtual void Update(GameTime gameTime)
        {
        }
    }

    public class DrawableGameComponent : GameComponent
    {
        public DrawableGameComponent(Game game) : base(game)
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
        }
    }

    public sealed class GameComponentCollection : Collection<IGameComponent>
    {
        /// <summary>Told of each component added (the game initializes late arrivals).</summary>
        internal Action<IGameComponent> Added;

        protected override void InsertItem(int index, IGameComponent item)
        {
            base.InsertItem(index, item);
            if (Added != null) Added(item);
        }
    }

    public class GameServiceContainer : IServiceProvider
    {
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public void AddService(Type type, object provider)
        {
            services.Add(type, provider);
        }

        public object GetService(Type type)
        {
            object service;
            return services.TryGetValue(type, out service) ? service : null;
        }
    }

    public class Game : IDisposable
    {
        static readonly TimeSpan FrameTime = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);

        bool initializing;      // base.Initialize has begun: components added from now on are initialized at once
        bool started;           // Initialize and LoadContent have run
        bool contentUnloaded;
        bool exitRequested;

        public Game()
        {
            Services = new GameServiceContainer();
            Components = new GameComponentCollection();
            Components.Added = component =>
            {
                if (initializing) component.Initialize();
            };
            Content = new ContentManager(Services);
            GamePad.Release();
        }

        public GameServiceContainer Services { get; private set; }
        public GameComponentCollection Components { get; private set; }
        public ContentManager Content { get; set; }
        public bool IsActive { get { return true; } }

        public GraphicsDevice GraphicsDevice
        {
            get
            {
                IGraphicsDeviceService service = (IGraphicsDeviceService)Services.GetService(typeof(IGraphicsDeviceService));
                return service == null ? null : service.GraphicsDevice;
            }
        }

        /// <summary>Runs the game until Exit() is called or standard input has ended.</summary>
        public void Run()
        {
            StandIn.StartReading();
            Start();
            Stopwatch clock = Stopwatch.StartNew();
            TimeSpan next = TimeSpan.Zero;
            while (!exitRequested)
            {
                if (StandIn.InputEnded && StandIn.Lines.IsEmpty && !GamePad.Pressing) break;
                Tick();
                next += FrameTime;
                TimeSpan wait = next - clock.Elapsed;
                if (wait > TimeSpan.Zero) Thread.Sleep(wait);
                else if (-wait > TimeSpan.FromSeconds(1)) next = clock.Elapsed;   // fell far behind: don't race to catch up
            }
            Unload();
        }

        /// <summary>One frame: the pad step, Update, Draw and the screen line.</summary>
        public void Tick()
        {
            GamePad.Step();
            GameTime gameTime = new GameTime(FrameTime);
            Update(gameTime);
            GraphicsDevice device = GraphicsDevice;
            if (device != null) device.BeginFrame();
            Draw(gameTime);
            if (device != null)
            {
                string line = device.EndFrame();
                if (line != null) StandIn.Write(line);
            }
        }

        /// <summary>Initializes and loads content on the first call, then runs one frame.</summary>
        public void RunOneFrame()
        {
            Start();
            Tick();
        }

        public void Exit()
        {
            exitRequested = true;
        }

        /// <summary>True once Exit() has been called (for tests that drive frames themselves).</summary>
        internal bool ExitRequested { get { return exitRequested; } }

        void Start()
        {
            if (started) return;
            started = true;
            Initialize();
            LoadContent();
        }

        void Unload()
        {
            if (!started || contentUnloaded) return;
            contentUnloaded = true;
            UnloadContent();
        }

        protected virtual void Initialize()
        {
            initializing = true;
            // By index: components added while others initialize are initialized by Add itself.
            int count = Components.Count;
            for (int i = 0; i < count; i++)
            {
                Components[i].Initialize();
            }
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void UnloadContent()
        {
        }

        protected virtual void Update(GameTime gameTime)
        {
            foreach (IGameComponent component in new List<IGameComponent>(Components))
            {
                GameComponent updateable = component as GameComponent;
                if (updateable != null) updateable.Update(gameTime);
            }
        }

        protected virtual void Draw(GameTime gameTime)
        {
            foreach (IGameComponent component in new List<IGameComponent>(Components))
            {
                DrawableGameComponent drawable = component as DrawableGameComponent;
                if (drawable != null) drawable.Draw(gameTime);
            }
        }

        public void Dispose()
        {
            Unload();
            GC.SuppressFinalize(this);
        }
    }

    public class GraphicsDeviceManager : IGraphicsDeviceService
    {
        readonly GraphicsDevice device;

        public GraphicsDeviceManager(Game game)
        {
            device = new GraphicsDevice();
            PreferredBackBufferWidth = device.DisplayMode.Width;
            PreferredBackBufferHeight = device.DisplayMode.Height;
            game.Services.AddService(typeof(IGraphicsDeviceService), this);
        }

        public GraphicsDevice GraphicsDevice { get { return device; } }
        public DepthFormat PreferredDepthStencilFormat { get; set; }
        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }
        public bool PreferMultiSampling { get; set; }

        public void ApplyChanges()
        {
            device.Viewport = new Viewport(PreferredBackBufferWidth, PreferredBackBufferHeight);
        }
    }
}
