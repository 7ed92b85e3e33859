using System;
using Ralsalia.JALRENIX.Helpers;
using OpenTK.Graphics.OpenGL;
using OpenTK;

namespace Ralsalia.JALRENIX.Fx
{
	public class Plasma : Base2DFx
	{
		PlasmaConstants PConst;

		public struct PlasmaConstants
		{
			public double a, b, c, d, e, f, g, h, i, j, k, l;
		}

		public static PlasmaConstants ConstantSetA = new PlasmaConstants() { a = 0.014, b = 0.002, c = 0, d = 0.005, e = -0.0025, f = 0, g = 0.006, h = 0.003, i = 0, j = 0.003, k = .0021, l = 0 };
		public static PlasmaConstants ConstantSetB = new PlasmaConstants() { a = 0.001, b = -0.0024, c = 3.07, d = 0.0035, e = 0.001, f = 0.00064, g = 0.0007, h = 0.00088, i = 2, j = 0.011, k = 0.00026, l = -0.13 };

		int[] Colors;
		int ColorCount;
		int[] Xbuf;
		int[] Ybuf;
		double Multiplier;

		/// <summary>
		/// Renders a bad-ass plasma effect to a texture. The plasma FX does NOT draw the texture, this must be done externally.
		/// </summary>
		/// <param name="context">DemoContext</param>
		/// <param name="texture">Texture to render plasma into</param>
		/// <param name="constants">A set of constants defining the behaviour of the plasma.</param>
		/// <param name="colorscheme">A color scheme, a string of 4-letter values , ie. 'AABBCCDD'</param>
		public Plasma(DemoContext context, BitmapTexture texture, PlasmaConstants constants, ColorScheme colorscheme)
			: base(context, texture)
		{
			PConst = constants;

			Colors = colorscheme.ToPixvalues();
			ColorCount = colorscheme.Count;
			// Each of the two summed terms spans 0 to Multiplier, so their sum spans 0 to 2 ×
			// Multiplier = Count / 2. For Count 256 the index runs 0 to 128.
			Multiplier = (double)colorscheme.Count / 4;
			Xbuf = new int[texture.Width];
			Ybuf = new int[texture.Height];
		}

		public override void Trigger(string eventname)
		{
		}

		public override void Update(long t)
		{
			base.Update(t);

			// The phases advance linearly with time; b, e, h and k set the drift speeds and c, f,
			// i and l the start offsets.
			double xp1 = (PConst.b * t) + PConst.c;
			double xp2 = (PConst.e * t) + PConst.f;
			double yp1 = (PConst.h * t) + PConst.i;
			double yp2 = (PConst.k * t) + PConst.l;

			// Each cosine pair plus 2 spans 0 to 4, so scaling by Multiplier / 2 gives 0 to 2 ×
			// Multiplier per axis.
			var nul = Multiplier / 2;

			// Per-column and per-row terms are computed once, so the pixel loop needs only an add
			// and a lookup.
			for (int i = 0; i < Texture.Width; i++)
			{
				Xbuf[i] = (int)(nul * (Math.Cos(i * PConst.a + xp1) + Math.Cos(i * PConst.d + xp2) + 2));
			}

			for (int j = 0; j < Texture.Height; j++)
			{
				Ybuf[j] = (int)(nul * (Math.Cos(j * PConst.g + yp1) + Math.Cos(j * PConst.j + yp2) + 2));
			}

			// Whatever you do, do not even CONSIDER putting virtual method calls in a method that has to run as fast as humanly possible.

			var counter = 0;
			var buffer = Texture.Buffer;
			// Writes rows top to bottom, which assumes the buffer holds Width × Height pixels in
			// row-major order.
			for (int j = 0; j < Texture.Height; j++)
			{
				for (int i = 0; i < Texture.Width; i++)
				{
					buffer[counter++] = Colors[Xbuf[i] + Ybuf[j]];
				}
			}
			// Uploads the filled buffer; drawing the texture is done elsewhere.
			Texture.RefreshTexture();

			base.Update(t);
		}

	}
}
