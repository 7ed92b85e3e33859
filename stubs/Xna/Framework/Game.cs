// Stand-in for the in-house XNA port: Game with the port's constructor Game(title, width, height). Run() opens an
// OpenTK 2.0 GameWindow with a GL context, feeds its keyboard and mouse events to Keyboard/Mouse, and runs
// Initialize (which calls LoadContent), then Update/BeginDraw/Draw/EndDraw with real elapsed time until Exit() or
// the window closes, then UnloadContent.
using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using OpenTK;
using OpenTK.Graphics;

namespace Microsoft.Xna.Framework
{
    public class Game : IDisposable
    {
        readonly string title;
        readonly int width;
        readonly int height;
        GameWindow window;
        bool exitRequested;
        MouseState mouse;

        /// <summary>
        /// XNA's Game is built with no arguments; here the title and a fallback window size are
        /// passed in, and a GraphicsDeviceManager's preferred size overrides them when greater than
        /// zero.
        /// </summary>
        public Game(string title, int width, int height)
        {
            this.title = title;
            this.width = width;
            this.height = height;
            Services = new GameServiceContainer();
            Content = new ContentManager(Services);
            IsFixedTimeStep = true;
            TargetElapsedTime = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
        }

        public GameServiceContainer Services { get; private set; }
        public ContentManager Content { get; set; }
        public GraphicsDevice GraphicsDevice { get; private set; }
        public bool IsFixedTimeStep { get; set; }
        public TimeSpan TargetElapsedTime { get; set; }

        internal GraphicsDeviceManager GraphicsDeviceManager { get; set; }

        public void Exit() { exitRequested = true; }

        public void Run()
        {
            CreateWindow();
            try
            {
                Initialize();
                Stopwatch clock = Stopwatch.StartNew();
                TimeSpan last = TimeSpan.Zero;
                GameTime time = new GameTime();
                while (!exitRequested && window.Exists)
                {
                    window.ProcessEvents();
                    if (exitRequested || !window.Exists)
                        break;

                    TimeSpan now = clock.Elapsed;
                    TimeSpan elapsed = now - last;
                    if (elapsed < TargetElapsedTime)
                    {
                        // Fixed step waits for the target; free step waits as XNA's default sync with the
                        // vertical retrace (60 Hz) would.
                        Thread.Sleep(TargetElapsedTime - elapsed);
                        now = clock.Elapsed;
                        elapsed = now - last;
                    }
                    last = now;
                    // With IsFixedTimeStep this reports TargetElapsedTime and calls Update once
                    // per frame even when more real time has passed, unlike XNA, which calls
                    // Update several times to catch up and reports IsRunningSlowly.
                    time.ElapsedGameTime = IsFixedTimeStep ? TargetElapsedTime : elapsed;

                    Update(time);
                    MediaPlayer.Update();
                    if (exitRequested)
                        break;
                    if (BeginDraw())
                    {
                        Draw(time);
                        EndDraw();
                    }
                }
                UnloadContent();
            }
            finally
            {
                Keyboard.ReleaseAll();
                if (window.Exists)
                    window.Close();
                window.Dispose();
            }
        }

        void CreateWindow()
        {
            GraphicsDeviceManager manager = GraphicsDeviceManager;
            int w = manager != null && manager.PreferredBackBufferWidth > 0 ? manager.PreferredBackBufferWidth : width;
            int h = manager != null && manager.PreferredBackBufferHeight > 0 ? manager.PreferredBackBufferHeight : height;

            window = new GameWindow(w, h, GraphicsMode.Default, title, GameWindowFlags.Default);
            window.Context.MakeCurrent(window.WindowInfo);
            if (manager != null && manager.IsFullScreen)
                window.WindowState = WindowState.Fullscreen;
            window.Visible = true;

            window.KeyDown += (s, e) => { Keys k = KeyMap.ToXna(e.Key); if (k != Keys.None) Keyboard.SetKey(k, true); };
            window.KeyUp += (s, e) => { Keys k = KeyMap.ToXna(e.Key); if (k != Keys.None) Keyboard.SetKey(k, false); };
            window.FocusedChanged += (s, e) => { if (!window.Focused) Keyboard.ReleaseAll(); };
            window.MouseMove += (s, e) => SetMouse(e.X, e.Y, mouse.ScrollWheelValue, null, false);
            window.MouseDown += (s, e) => SetMouse(e.X, e.Y, mouse.ScrollWheelValue, e.Button, true);
            window.MouseUp += (s, e) => SetMouse(e.X, e.Y, mouse.ScrollWheelValue, e.Button, false);
            window.MouseWheel += (s, e) => SetMouse(e.X, e.Y, mouse.ScrollWheelValue + e.Delta * 120, null, false);

            PresentationParameters pp = new PresentationParameters
            {
                BackBufferWidth = window.ClientSize.Width,
                BackBufferHeight = window.ClientSize.Height,
                BackBufferFormat = SurfaceFormat.Color,
                DepthStencilFormat = DepthFormat.Depth24Stencil8,
                IsFullScreen = manager != null && manager.IsFullScreen,
            };
            GraphicsDevice = new GraphicsDevice(pp, () => window.SwapBuffers());
            if (manager != null)
                manager.GraphicsDevice = GraphicsDevice;
        }

        void SetMouse(int x, int y, int wheel, OpenTK.Input.MouseButton? button, bool down)
        {
            ButtonState left = mouse.LeftButton, middle = mouse.MiddleButton, right = mouse.RightButton;
            ButtonState state = down ? ButtonState.Pressed : ButtonState.Released;
            if (button == OpenTK.Input.MouseButton.Left) left = state;
            else if (button == OpenTK.Input.MouseButton.Middle) middle = state;
            else if (button == OpenTK.Input.MouseButton.Right) right = state;
            mouse = new MouseState(x, y, wheel, left, middle, right);
            Mouse.Set(mouse);
        }

        /// <summary>Calls LoadContent.</summary>
        protected virtual void Initialize() { LoadContent(); }
        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }
        /// <summary>
        /// Update and Draw are empty here, while XNA's Game.Update and Game.Draw also run the
        /// game's components, which this stub does not have.
        /// </summary>
        protected virtual void Update(GameTime gameTime) { }
        protected virtual bool BeginDraw() { return true; }
        protected virtual void Draw(GameTime gameTime) { }
        /// <summary>Presents the frame.</summary>
        protected virtual void EndDraw() { GraphicsDevice.Present(); }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && Content != null)
                Content.Unload();
        }
    }
}
