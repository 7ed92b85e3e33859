/*
 * An OpenTK window that drives the demo. OnLoad hooks up the keyboard and the per-frame handler.
 * Each frame clears the buffers, resets the modelview and moves the scene 0.4 back. It then
 * advances a millisecond clock by the frame time, hands it to DemoContext.Update, logs any GL
 * error and swaps buffers. OnResize sets the viewport and a 45° perspective projection.
 */
using System;
using OpenTK;
using OpenTK.Input;
using OpenTK.Graphics.OpenGL;

namespace Ralsalia.JALRENIX.Helpers
{
    /// <summary>
    /// Open GL window, basically creates a window and provides some open gl setups (which shuld be in a setup object or something probably)
    /// </summary>
    public class DemoRunner : GameWindow
    {
        DemoContext _democontext;
        
        public DemoRunner(DemoContext democontext, int width, int height) :
            base(width, height)
        {
            _democontext = democontext;
        }

        /// <summary>
        /// Accumulated milliseconds. Each frame's time is truncated before it is added, so a 16.7
        /// ms frame adds 16 and the fractions are lost.
        /// </summary>
        long time = 0;
        void DemoRunner_UpdateFrame (object sender, FrameEventArgs e)
        {
            
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
            GL.LoadIdentity();
            GL.Translate(0, 0, -0.4f);
            time += (long)(e.Time * 1000);
            _democontext.Update(time);
            // GetError returns one pending error flag per call.
            ErrorCode e2 = GL.GetError();
            if (e2 != ErrorCode.NoError)
                System.Diagnostics.Trace.WriteLine(e2);

            SwapBuffers();
        }

        protected override void OnLoad(EventArgs e)
        {
            // VSync is off, so the frame rate is not capped by the display refresh.
            VSync = VSyncMode.Off;
            Keyboard.KeyUp += new EventHandler<KeyboardKeyEventArgs>(Keyboard_KeyUp);
            UpdateFrame += new EventHandler<FrameEventArgs>(DemoRunner_UpdateFrame);

            base.OnLoad(e);
        }

        void Keyboard_KeyUp(object sender, KeyboardKeyEventArgs e)
        {
            //if ESC is released
            if (e.Key == Key.Escape)
                this.Close();
            // if ENTER is released go fullscreen / or back :)
            if (e.Key == Key.Enter)
            {
                this.WindowState = WindowState == WindowState.Fullscreen ? WindowState.Normal : WindowState.Fullscreen;
                // Called directly so the viewport and projection are rebuilt for the new window
                // size.
                this.OnResize(e);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            GL.Viewport(0, 0, Width, Height);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            // The aspect ratio comes from the window size. Geometry nearer than 0.1 or farther
            // than 10 is clipped.
            Matrix4 perpsective = Matrix4.CreatePerspectiveFieldOfView((float)Math.PI / 4, Width / (float)Height, 0.1f, 10f);
            GL.LoadMatrix(ref perpsective);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();
            // The base call raises the Resize event, which Scroller uses to recompute its size.
            base.OnResize(e);
        }
    }
}
