using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Ralsalia.JALRENIX.Fx;

namespace Ralsalia.JALRENIX.Helpers
{
	public class DemoContext
	{
		/// <summary>
		/// Event names match case-insensitively under the current culture, so "Draw" and "draw"
		/// share one listener list.
		/// </summary>
		Dictionary<string, List<BaseFx>> eventTriggers = new Dictionary<string, List<BaseFx>>(StringComparer.CurrentCultureIgnoreCase);

		public DemoContext()
		{
		}

		/// <summary>
		/// Receives event from the audio module, distributes it to events registered to fetch it
		/// </summary>
		/// <param name="eventname"></param>
		public void ProcessEvent(string eventname)
		{
			if (eventTriggers.ContainsKey(eventname))
			{
				// Every listener of the event gets the event name, so one fx can listen to several
				// events and tell them apart.
				eventTriggers[eventname].ForEach(fx => fx.Trigger(eventname));
			}
		}

		/// <summary>
		/// Receives update event from the MAINLOOP, distributes it to registered events. All fx MUST implent base.Update at the end of their Update method
		/// </summary>
		/// <param name="t"></param>
		public void Update(long t)
		{
			// Throws KeyNotFoundException if no fx has ever listened to "draw". Each fx runs
			// between Push and Pop, so its transforms never leak into the next one.
			eventTriggers["draw"].ToList().ForEach(fx =>
			{
				OpenTK.Graphics.OpenGL.GL.PushMatrix();
				fx.Update(t);
				OpenTK.Graphics.OpenGL.GL.PopMatrix();
			});
		}

		public void AddListener(BaseFx fx, string eventname, int position = -1)
		{
			if (!eventTriggers.ContainsKey(eventname))
			{
				eventTriggers[eventname] = new List<BaseFx>();
			}

			// A non-negative position must not exceed the list count, or Insert throws; negative
			// appends, drawing the fx last.
			if (position >= 0)
			{
				eventTriggers[eventname].Insert(position, fx);
			}
			else
			{
				eventTriggers[eventname].Add(fx);
			}
		}

		public void RemoveListener(BaseFx fx, string eventname)
		{
			// Throws if the event name was never registered.
			eventTriggers[eventname].RemoveAll(f => f == fx);
		}
	}
}
