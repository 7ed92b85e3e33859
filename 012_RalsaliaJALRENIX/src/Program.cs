/*
 * Sets up and runs the demo. The Load handler enables blending, creates the music player, the
 * flash and every effect, and registers them with the context under event names. It also adds
 * FxActivator callbacks for "mark", "plasma", "skiftfarve" and "slut". Each "mark" moves the demo
 * to its next scene, and every scene effect is added through show. After runner.Run returns, the
 * music is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using Ralsalia.JALRENIX.Fx;
using Ralsalia.JALRENIX.Helpers;

namespace Ralsalia.JALRENIX
{
    /// <summary>
    /// Starts the demo: the window, the music with its sync marks, and which effect shows on which mark.
    /// Files are read from stuff/ under the current directory.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            var ctx = new DemoContext();
            var runner = new DemoRunner(ctx, 1280, 720);
            // Declared outside the handler so that Main can dispose it once Run returns.
            MusicPlayer music = null;
            runner.Load += (s, e) =>
            {
                GL.Enable(EnableCap.Blend);
                // Standard alpha blending: a colour at alpha 0.25 drawn over black gives a quarter
                // of that colour.
                GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
                music = MusicPlayerFactory.Create(ctx, "stuff/music.ogg");
                var flash = new Flash(ctx, Color4.White);
                ctx.AddListener(music, "draw");
                ctx.AddListener(flash, "draw");
                ctx.AddListener(flash, "tromme");
                // The flash stays the last to draw, over every effect shown after it.
                Action<BaseFx> show = fx => { ctx.RemoveListener(flash, "draw"); ctx.AddListener(fx, "draw"); ctx.AddListener(flash, "draw"); };

                var tester = new TextureTester(ctx);
                var pyramid = new ObjectTest(ctx);
                var stars = new Starfield(ctx, "stuff/star.png", 200, 0.01, Color4.White);
                var bars = new[] { Color4.Red, Color4.Lime, Color4.Blue }.Select((c, i) => new CopperBars(ctx, 0.03, c, i * 150)).ToArray();
                var scroller = new Scroller(ctx, runner, new List<string> { "Ralsalia presents", "JALRENIX", "in sync with its music" },
                    new Font(FontFamily.GenericSansSerif, 48), Color4.White, 8000) { position = new Vector3(3, 0, 0) };
                var plasma = new Plasma(ctx, new BitmapTexture(320, 180), Plasma.ConstantSetA,
                    new ColorScheme("FF000000 FF0000FF FFFF00FF FFFFFF00 FF000000", 256));
                var title = new TextWriter(ctx, new TextTexture(new Font(FontFamily.GenericSansSerif, 64, FontStyle.Bold), "JALRENIX", Color4.White));

                // The closure keeps this count from one "mark" to the next. The first mark shows
                // the tester and pyramid, and the second replaces them with the stars and the
                // three bars. The third adds the scroller and its mover, and the fourth the title.
                // From the fifth mark on, no case matches and nothing happens.
                int marks = 0;
                ctx.AddListener(new FxActivator(ctx, () =>
                {
                    switch (++marks)
                    {
                        case 1: show(tester); show(pyramid); break;
                        case 2: tester.StopListen("draw"); pyramid.StopListen("draw"); show(stars); foreach (var b in bars) show(b); break;
                        case 3: show(scroller); ctx.AddListener(new FxMover(ctx, scroller, new Vector3(1, 0, 0), 2000), "draw"); break;
                        case 4: show(title); break;
                    }
                }), "mark");
                ctx.AddListener(new FxActivator(ctx, () => ctx.AddListener(plasma, "draw", 1)), "plasma");
                // The colour is set before Regenerate, so the regenerated scroller uses orange.
                ctx.AddListener(new FxActivator(ctx, () => { scroller._col = Color4.Orange; scroller.Regenerate(); }), "skiftfarve");
                ctx.AddListener(new FxActivator(ctx, runner.Close), "slut");
                // Playback starts only after every listener is registered, so no sync event from
                // the music can come before the effect that waits for it.
                music.Play();
            };
            runner.Run();
            music.Dispose();
        }
    }
}
