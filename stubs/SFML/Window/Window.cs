// Stand-in for SFML.Net 1.6 SFML.Window.Window: an OpenTK 2.0 native window with an OpenGL context (runs under
// Xvfb). DispatchEvents turns the window's real keyboard, text, mouse, focus and close events into
// SFML 1.6's events and keeps Input up to date; Display swaps the buffers and keeps the frame-rate limit and
// frame time.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using TK = OpenTK.Input;

namespace SFML.Window
{
    public class Window : IDisposable
    {
        private static int contextCounter;
        private static int currentContextId = -1;

        private NativeWindow window;
        private GraphicsContext context;
        private readonly int contextId;
        private readonly Input input = new Input();
        private readonly Dictionary<KeyCode, KeyValuePair<TK.Key, double>> heldKeys = new Dictionary<KeyCode, KeyValuePair<TK.Key, double>>();
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private double lastDisplay;
        private float frameTime;
        private uint framerateLimit;
        private bool dispatching, closePending;

        /// <summary>Id of the GL context current now (-1: none); images upload again on a new one.</summary>
        internal static int CurrentContextId { get { return currentContextId; } }

        internal static void InitToolkit()
        {
            if (initialized) return;
            initialized = true;
            var toolkit = Toolkit.Init(new ToolkitOptions { Backend = PlatformBackend.PreferNative });
            // OpenTK's X11 input thread waits in Xlib and would hold the process at exit; disposing the toolkit ends it.
            AppDomain.CurrentDomain.ProcessExit += (s, e) => toolkit.Dispose();
        }
        private static bool initialized;

        public Window(VideoMode mode, string title, Styles style)
        {
            InitToolkit();
            bool fullscreen = (style & Styles.Fullscreen) != 0;
            window = new NativeWindow((int)mode.Width, (int)mode.Height, title, GameWindowFlags.Default,
                new GraphicsMode(new ColorFormat(32), 24, 8), DisplayDevice.Default);
            if (fullscreen)
            {
                // A borderless window over the whole screen at the mode's size (no display mode switch under Xvfb).
                window.WindowBorder = WindowBorder.Hidden;
                window.Location = new System.Drawing.Point(0, 0);
            }
            else if ((style & Styles.Resize) == 0)
                window.WindowBorder = WindowBorder.Fixed;

            context = new GraphicsContext(GraphicsMode.Default, window.WindowInfo);
            context.MakeCurrent(window.WindowInfo);
            context.LoadAll();
            contextId = ++contextCounter;
            currentContextId = contextId;

            window.KeyDown += OnKeyDown;
            window.KeyUp += OnKeyUp;
            window.KeyPress += OnKeyPress;
            window.MouseDown += OnMouseDown;
            window.MouseUp += OnMouseUp;
            window.MouseMove += OnMouseMove;
            window.MouseWheel += OnMouseWheel;
            window.Resize += OnResize;
            window.FocusedChanged += OnFocusedChanged;
            window.Closing += OnClosing;

            window.Visible = true;
            GL.Viewport(0, 0, window.Width, window.Height);
            TK.Keyboard.GetState(); // starts the raw keyboard state that OnKeyUp checks
            lastDisplay = clock.Elapsed.TotalSeconds;
        }

        // Events, as in SFML.Net 1.6.
        public event EventHandler Closed;
        public event EventHandler LostFocus;
        public event EventHandler GainedFocus;
        public event EventHandler<TextEventArgs> TextEntered;
        public event EventHandler<KeyEventArgs> KeyPressed;
        public event EventHandler<KeyEventArgs> KeyReleased;
        public event EventHandler<MouseWheelEventArgs> MouseWheelMoved;
        public event EventHandler<MouseButtonEventArgs> MouseButtonPressed;
        public event EventHandler<MouseButtonEventArgs> MouseButtonReleased;
        public event EventHandler<MouseMoveEventArgs> MouseMoved;
#pragma warning disable 67 // no joystick is attached here
        public event EventHandler<JoyButtonEventArgs> JoyButtonPressed;
        public event EventHandler<JoyMoveEventArgs> JoyMoved;
#pragma warning restore 67

        public Input Input { get { return input; } }

        public uint Width { get { return window != null ? (uint)window.Width : 0; } }
        public uint Height { get { return window != null ? (uint)window.Height : 0; } }

        public bool IsOpened() { return window != null && !closePending && window.Exists; }

        public void Close()
        {
            if (window == null) return;
            if (dispatching) { closePending = true; return; }
            if (currentContextId == contextId) currentContextId = -1;
            context.Dispose();
            window.Dispose();
            context = null;
            window = null;
        }

        /// <summary>Processes the window's pending events and raises the matching events.</summary>
        public void DispatchEvents()
        {
            if (window == null) return;
            dispatching = true;
            try { window.ProcessEvents(); ReleaseKeysUpInRawState(); }
            finally { dispatching = false; }
            if (closePending) { closePending = false; Close(); }
        }

        public void Display()
        {
            if (window == null) return;
            if (framerateLimit > 0)
            {
                double wait = 1.0 / framerateLimit - (clock.Elapsed.TotalSeconds - lastDisplay);
                if (wait > 0) Thread.Sleep((int)(wait * 1000));
            }
            context.SwapBuffers();
            double now = clock.Elapsed.TotalSeconds;
            frameTime = (float)(now - lastDisplay);
            lastDisplay = now;
        }

        /// <summary>Seconds between the last two Display calls.</summary>
        public float GetFrameTime() { return frameTime; }

        public void SetFramerateLimit(uint limit) { framerateLimit = limit; }

        public void UseVerticalSync(bool enabled) { if (context != null) context.SwapInterval = enabled ? 1 : 0; }

        public void ShowMouseCursor(bool show) { if (window != null) window.CursorVisible = show; }

        public void SetPosition(int left, int top) { if (window != null) window.Location = new System.Drawing.Point(left, top); }

        /// <summary>Sets the window icon from RGBA pixels.</summary>
        public void SetIcon(uint width, uint height, byte[] pixels)
        {
            // The icon only decorates the title bar; it is kept out of the way if the platform can't make one.
            try
            {
                using (var bmp = new System.Drawing.Bitmap((int)width, (int)height))
                {
                    for (int y = 0; y < height; y++)
                        for (int x = 0; x < width; x++)
                        {
                            long i = (y * width + x) * 4;
                            bmp.SetPixel(x, y, System.Drawing.Color.FromArgb(pixels[i + 3], pixels[i], pixels[i + 1], pixels[i + 2]));
                        }
                    window.Icon = System.Drawing.Icon.FromHandle(bmp.GetHicon());
                }
            }
            catch (Exception) { }
        }

        public virtual void Dispose() { Close(); }

        #region OpenTK events -> SFML events
        private KeyEventArgs KeyArgs(KeyCode code)
        {
            return new KeyEventArgs(code,
                input.IsKeyDown(KeyCode.LAlt) || input.IsKeyDown(KeyCode.RAlt),
                input.IsKeyDown(KeyCode.LControl) || input.IsKeyDown(KeyCode.RControl),
                input.IsKeyDown(KeyCode.LShift) || input.IsKeyDown(KeyCode.RShift));
        }

        private void OnKeyDown(object sender, TK.KeyboardKeyEventArgs e)
        {
            KeyCode code = KeyMap.ToSfml(e.Key);
            if (code == KeyCode.Count) return;
            input.SetKey(code, true);
            heldKeys[code] = new KeyValuePair<TK.Key, double>(e.Key, clock.Elapsed.TotalSeconds);
            if (KeyPressed != null) KeyPressed(this, KeyArgs(code));
            // X11 (and so SFML 1.6) also reports these keys as text; OpenTK leaves control characters out.
            char control = KeyMap.ControlChar(e.Key);
            if (control != '\0' && TextEntered != null) TextEntered(this, new TextEventArgs(control.ToString()));
        }

        private void OnKeyUp(object sender, TK.KeyboardKeyEventArgs e)
        {
            // OpenTK's X11 backend also reports releases that did not happen (a modifier while it is pressed, a key
            // twice); the raw keyboard state tells them apart. SFML reports one release per press.
            TK.KeyboardState raw = TK.Keyboard.GetState();
            if (raw.IsConnected && raw.IsKeyDown(e.Key)) return;
            ReleaseKey(KeyMap.ToSfml(e.Key));
        }

        private void ReleaseKey(KeyCode code)
        {
            if (code == KeyCode.Count || !input.IsKeyDown(code)) return;
            input.SetKey(code, false);
            heldKeys.Remove(code);
            if (KeyReleased != null) KeyReleased(this, KeyArgs(code));
        }

        /// <summary>Releases the keys whose release was reported before the raw keyboard state caught up.</summary>
        private void ReleaseKeysUpInRawState()
        {
            if (heldKeys.Count == 0) return;
            TK.KeyboardState raw = TK.Keyboard.GetState();
            if (!raw.IsConnected) return;
            double now = clock.Elapsed.TotalSeconds;
            foreach (var held in new List<KeyValuePair<KeyCode, KeyValuePair<TK.Key, double>>>(heldKeys))
                if (now - held.Value.Value > 0.1 && !raw.IsKeyDown(held.Value.Key))
                    ReleaseKey(held.Key);
        }

        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar)) return;
            if (TextEntered != null) TextEntered(this, new TextEventArgs(e.KeyChar.ToString()));
        }

        private static MouseButton ToSfml(TK.MouseButton b)
        {
            switch (b)
            {
                case TK.MouseButton.Left: return MouseButton.Left;
                case TK.MouseButton.Right: return MouseButton.Right;
                case TK.MouseButton.Middle: return MouseButton.Middle;
                case TK.MouseButton.Button1: return MouseButton.XButton1;
                case TK.MouseButton.Button2: return MouseButton.XButton2;
                default: return MouseButton.ButtonCount;
            }
        }

        private void OnMouseDown(object sender, TK.MouseButtonEventArgs e)
        {
            MouseButton b = ToSfml(e.Button);
            if (b == MouseButton.ButtonCount) return;
            if (MouseButtonPressed != null) MouseButtonPressed(this, new MouseButtonEventArgs(b, e.X, e.Y));
        }

        private void OnMouseUp(object sender, TK.MouseButtonEventArgs e)
        {
            MouseButton b = ToSfml(e.Button);
            if (b == MouseButton.ButtonCount) return;
            if (MouseButtonReleased != null) MouseButtonReleased(this, new MouseButtonEventArgs(b, e.X, e.Y));
        }

        private void OnMouseMove(object sender, TK.MouseMoveEventArgs e)
        {
            if (MouseMoved != null) MouseMoved(this, new MouseMoveEventArgs(e.X, e.Y));
        }

        private void OnMouseWheel(object sender, TK.MouseWheelEventArgs e)
        {
            // One event per wheel notch; SFML 1.6 reports each as a delta of 1 (OpenTK's X11 backend gives 2).
            if (e.Delta == 0) return;
            if (MouseWheelMoved != null) MouseWheelMoved(this, new MouseWheelEventArgs(Math.Sign(e.Delta)));
        }

        private void OnResize(object sender, EventArgs e)
        {
            if (window == null) return;
            GL.Viewport(0, 0, window.Width, window.Height);
        }

        private void OnFocusedChanged(object sender, EventArgs e)
        {
            if (window.Focused)
            {
                if (GainedFocus != null) GainedFocus(this, EventArgs.Empty);
            }
            else
            {
                input.ReleaseAll();
                heldKeys.Clear();
                if (LostFocus != null) LostFocus(this, EventArgs.Empty);
            }
        }

        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // As in SFML, a close request only raises Closed; the program decides whether to call Close.
            e.Cancel = true;
            if (Closed != null) Closed(this, EventArgs.Empty);
        }
        #endregion
    }
}
