/*
 * Scrolls a list of text lines from right to left, one line at a time, each rendered to its own
 * texture. The position comes from the time since the current line started, divided by the
 * duration. When a line passes the left edge, its texture is disposed and the next line's texture
 * is built. After the last line, the effect stops listening to "draw". The on-screen size comes
 * from the texture's pixel size relative to the window, and it is recomputed on resize.
 */
using System.Collections.Generic;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using Ralsalia.JALRENIX.Helpers;

namespace Ralsalia.JALRENIX.Fx
{
    using Font = System.Drawing.Font;

    
    public class Scroller : BaseFx
    {
        public Color4 _col;
        protected Texture _texture;
        protected int _idx = 0;
        protected Font _font;
        protected List<string> _scollertext;
        protected DemoRunner _runner;
        protected double w;
        protected double h;
        protected long _starttime = 0;
        protected double _duration = 0;
       
        /// <summary>
        /// scrollertext must hold at least one line, because index 0 is read at once.
        /// </summary>
        public Scroller(DemoContext context, DemoRunner runner, List<string> scrollertext, Font font, Color4 col, long duration) : base(context)
        {
            _col = col;
            _duration = duration;
            _idx = 0;
            _scollertext = scrollertext;
            _font = font;
            _runner = runner;
            _texture = new TextTexture(_font, scrollertext[_idx], col);
            
            calc_width_and_height(_runner.Width, _runner.Height);
            _runner.Resize += new System.EventHandler<System.EventArgs>(runner_Resize);


        }
        
        private void runner_Resize(object sender, System.EventArgs e)
        {
            var window = (DemoRunner)sender;
            calc_width_and_height(window.Width, window.Height);
        }

        private void calc_width_and_height(int w, int h)
        {
            // w and h are half-extents in clip space, since Update draws with an identity
            // projection. Example: a 200-pixel texture in an 800-pixel window gives w = 0.25, and
            // the quad spans 2*w = 0.5, a quarter of the full width of 2.0.
            this.w = (1.0f / (double)w) * (double)_texture.Width;
            this.h = (1.0f / (double)h) * (double)_texture.Height;
        }


        public override void Update(long t)
        {
            base.Update(t);
            // 0 means unset, so the first Update becomes the line's start time.
            if (_starttime == 0)
                _starttime = t;

            // The projection is replaced with identity so that vertices are in clip space. It is
            // pushed and popped so the window's perspective survives.
            GL.MatrixMode (MatrixMode.Projection);
            GL.PushMatrix();
            GL.LoadIdentity();

            // The line moves left one clip-space unit every _duration milliseconds, starting from
            // position.X.
            var x_pos = position.X - (double)(t - _starttime) / _duration;
            // Switches lines once the right edge, x_pos + 2w, is below -2.
            if (x_pos < (-2.0f - 2 * w))
            {
                _idx++;
                // The old texture is released before the index is checked, so this happens on the
                // last line too.
                _texture.Dispose();

                if (_idx < _scollertext.Count)
                {
                    _starttime = t;
                    _texture = new TextTexture(_font, _scollertext[_idx], _col);
                    calc_width_and_height(_runner.Width, _runner.Height);
                    // Recomputed with the new start time, so the new line begins at position.X.
                    x_pos = position.X - (double)(t - _starttime) / _duration;
                }
                else
                    StopListen("draw");  // At the end of the scroller, we detach from the context
            }

            GL.Enable(EnableCap.Texture2D);

            GL.BindTexture(TextureTarget.Texture2D, _texture.ID);
            GL.Begin(BeginMode.Quads);
            // Alpha 0.3 is multiplied into the texels under the modulate mode, making the text
            // translucent.
            GL.Color4(1.0f, 1.0f, 1.0f, 0.3f);
            GL.TexCoord2(0, 1); GL.Vertex3(x_pos, -h, 0);
            GL.TexCoord2(1, 1); GL.Vertex3(x_pos + 2 * w, -h, 0);
            GL.TexCoord2(1, 0); GL.Vertex3(x_pos + 2 * w, h, 0);
            GL.TexCoord2(0, 0); GL.Vertex3(x_pos, h, 0);
            GL.End();
            GL.Disable(EnableCap.Texture2D);
            GL.PopMatrix();
            GL.MatrixMode(MatrixMode.Modelview);
        }

        /// <summary>
        /// Rebuilds the texture for the current line, for example after a font or colour change,
        /// and keeps the scroll position.
        /// </summary>
        public void Regenerate()
        {
            if (_idx >= _scollertext.Count)
                return; // past the last line there is no line to rebuild
            _texture.Dispose();
            _texture = new TextTexture(_font, _scollertext[_idx], _col);
            calc_width_and_height(_runner.Width, _runner.Height);

        }
        public override void Trigger(string eventname)
        {
        }
    }
}
