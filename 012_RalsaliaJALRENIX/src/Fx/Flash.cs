/*
 * Draws a quad spanning -1 to 1 in x and y, in the constructor's color with alpha fixed at 0.9,
 * for 50 time units after every Trigger call, whatever the event name. Trigger only raises a flag,
 * and the next Update turns it into the start time, so the flash begins on the first frame after
 * the event.
 */
using OpenTK.Audio;
using OpenTK;
using OpenTK.Audio.OpenAL;
using OpenTK.Graphics.OpenGL;
using DragonOgg;
using Ralsalia.JALRENIX.Helpers;
using System.Drawing;

namespace Ralsalia.JALRENIX.Fx
{
	public class Flash : BaseFx
	{
		/// <summary>
		/// Starts far enough in the past that nothing is drawn before a first trigger: at t = 0, 0
		/// &lt; -950 is false.
		/// </summary>
		long flash_start = -1000L;
		/// <summary>
		/// Flashes when receiving a BEAT event
		/// </summary>
		/// <param name="context"></param>
		private OpenTK.Graphics.Color4 _col;
		public Flash(DemoContext context,OpenTK.Graphics.Color4 col)
			: base(context)
		{
			_col = col;
		}
		bool flash = false;
		public override void Trigger(string eventname)
		{
			flash = true;
		}

		public override void Update(long t)
		{
			base.Update(t);
			if (flash)
			{
				flash_start = t;
				flash = false;
			}

			if (t < flash_start + 50)
			{
				OpenTK.Graphics.OpenGL.GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, new OpenTK.Graphics.Color4(1f, 1f, 1f, 1f));
				OpenTK.Graphics.OpenGL.GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, new OpenTK.Graphics.Color4(1f, 1f, 1f, 1f));
				float a = 0.9f;

				OpenTK.Graphics.OpenGL.GL.Begin(OpenTK.Graphics.OpenGL.BeginMode.Quads);
				OpenTK.Graphics.OpenGL.GL.Color4(_col.R, _col.G, _col.B, a);
				OpenTK.Graphics.OpenGL.GL.Normal3(0.0f, 0.0f, 1.0f);	           // Normal on up side points up
				OpenTK.Graphics.OpenGL.GL.Vertex3(-1.0f, 1.0f, 0.0f);
				OpenTK.Graphics.OpenGL.GL.Vertex3(-1.0f, -1.0f, 0.0f);
				OpenTK.Graphics.OpenGL.GL.Vertex3(1.0f, -1.0f, 0.0f);
				OpenTK.Graphics.OpenGL.GL.Vertex3(1.0f, 1.0f, 0.0f);
				OpenTK.Graphics.OpenGL.GL.End();
			}
		}
	}
}
