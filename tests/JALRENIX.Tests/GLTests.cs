/*
 * Runs three checks that need a live OpenGL context: an effect mover driven by a demo context's
 * clock, and two textures whose CPU-side pixels are uploaded to GL and read back. WithGL keeps a
 * GameWindow open only while one test body runs, so every GL call has to happen inside that
 * lambda. TexturePixels takes only its size from the texture it is given and reads whatever
 * texture is bound to Texture2D level 0. It therefore relies on the code under test leaving its
 * texture bound.
 */
using System;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Ralsalia.JALRENIX.Fx;
using Ralsalia.JALRENIX.Helpers;
using Xunit;

/// <summary>Tests that need a GL context: each makes its own hidden window (Xvfb in test runs).</summary>
public class GLTests
{
    static void WithGL(Action test)
    {
        // The window is used only for its context and is disposed as soon as test() returns.
        using (var window = new GameWindow(64, 64))
            test();
    }

    static byte[] TexturePixels(Texture texture)
    {
        // Four bytes per pixel, to match the Rgba/UnsignedByte request below; a 640 x 480 texture
        // gives 1,228,800 bytes.
        var pixels = new byte[texture.Width * texture.Height * 4];
        GL.GetTexImage(TextureTarget.Texture2D, 0, PixelFormat.Rgba, PixelType.UnsignedByte, pixels);
        return pixels;
    }

    [Fact]
    public void FxMover_moves_linearly_from_its_first_frame_then_snaps_to_the_target_and_leaves_the_draw_list() => WithGL(() =>
    {
        var ctx = new DemoContext();
        var fx = new FxActivator(ctx, () => { });
        ctx.AddListener(new FxMover(ctx, fx, new Vector3(10, 0, 0), 100), "draw");

        // The first Update fixes the mover's start time at 1000. At 1025, 25 of its 100 ms have
        // passed, so X is 25% of 10, which is 2.5.
        ctx.Update(1000);
        ctx.Update(1025);
        Assert.Equal(2.5f, fx.position.X, 3);
        // At 1101 the duration has run out, so X is exactly the target rather than an extrapolated
        // 10.1.
        ctx.Update(1101);
        Assert.Equal(10f, fx.position.X);
        // Resetting the position and updating again shows that the mover no longer writes to fx
        // once it has finished.
        fx.position = Vector3.Zero;
        ctx.Update(1200);
        Assert.Equal(0f, fx.position.X);
    });

    [Fact]
    public void TextureTester_uploads_its_yellow_buffer_to_GL() => WithGL(() =>
    {
        var tester = new TextureTester(new DemoContext());
        var pixels = TexturePixels(tester.Texture);
        Assert.Equal(640 * 480 * 4, pixels.Length);
        // The first pixel reads back as R, G, B, A = 255, 255, 0, 255: opaque yellow.
        Assert.Equal(new byte[] { 255, 255, 0, 255 }, new[] { pixels[0], pixels[1], pixels[2], pixels[3] });
    });

    [Fact]
    public void Plasma_reaches_the_last_palette_colour_and_refreshes_its_texture() => WithGL(() =>
    {
        // With constant set A at t = 0 the top-left pixel indexes the palette at Count.
        var plasma = new Plasma(new DemoContext(), new BitmapTexture(16, 8), Plasma.ConstantSetA, new ColorScheme("FF000000 FFFF0000", 4));
        plasma.Update(0);
        // The buffer holds packed ints, and 0xFFFF0000 is the scheme's second, last colour. The GL
        // readback then shows that the refreshed texture carries it as RGBA bytes.
        Assert.Equal(unchecked((int)0xFFFF0000), plasma.Texture.Buffer[0]);
        var pixels = TexturePixels(plasma.Texture);
        Assert.Equal(new byte[] { 255, 0, 0, 255 }, new[] { pixels[0], pixels[1], pixels[2], pixels[3] });
    });
}
