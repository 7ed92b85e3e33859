using Ralsalia.JALRENIX.Helpers;
using OpenTK.Graphics.OpenGL;
using OpenTK;

namespace Ralsalia.JALRENIX.Fx
{
	public class ObjectTest : BaseFx
	{
		public ObjectTest(DemoContext context)
			: base(context)
		{
		}

		public override void Trigger(string eventname)
		{
		}

		/// <summary>
		/// Calls no base.Update and sets no transform, so it draws at whatever matrix the caller
		/// leaves current.
		/// </summary>
		public override void Update(long t)
		{
			// Two triangles make two of the pyramid's sides; the last vertex repeats the first
			// base corner.
			GL.Begin(BeginMode.Triangles);
			// The byte overload takes values in 0 to 255, so this is opaque white.
			GL.Color4((byte)255, (byte)255, (byte)255, (byte)255);									// Set The Color To White
			GL.Vertex3(0.0f, 1.0f, 0.0f);										// Top
			GL.Vertex3(-1.0f, -1.0f, 1.0f);									// Bottom Left Of The Triangle (Front)
			GL.Vertex3(-1.0f, -1.0f, -1.0f);									// Bottom Right Of The Triangle (Front)
			GL.Vertex3(1.0f, -1.0f, -1.0f);									// Bottom Left Of The Triangle (Right)
			GL.Vertex3(1.0f, -1.0f, 1.0f);									// Bottom Right Of The Triangle (Right)
			GL.Vertex3(-1.0f, -1.0f, 1.0f);									// Bottom Left Of The Triangle (Back)
			GL.End();											// Done Drawing The Pyramid

			// The quad is the pyramid's square base on y = -1.
			GL.Begin(BeginMode.Quads);										// Start Drawing The Cube
			GL.Vertex3(-1.0f, -1.0f, 1.0f);									// Top Right Of The Quad (Bottom)
			GL.Vertex3(-1.0f, -1.0f, -1.0f);									// Top Left Of The Quad (Bottom)
			GL.Vertex3(1.0f, -1.0f, -1.0f);									// Bottom Left Of The Quad (Bottom)
			GL.Vertex3(1.0f, -1.0f, 1.0f);									// Bottom Right Of The Quad (Bottom)
			GL.End();
		}
	}
}
