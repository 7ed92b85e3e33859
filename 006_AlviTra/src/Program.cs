/*
 * Sets the working directory to the executable's folder, loads graphics settings, runs and
 * disposes the game, then throws.
 */
using System;
using System.Reflection;
using System.IO;
using Syrovio;
using Graphics;

namespace AlviTra {
    static class Program {
		static void Main(string[] args) {
			var Loc = Assembly.GetEntryAssembly().Location;
			var ExecutingPath = Directory.GetParent(Loc).ToString();
			// Relative paths used afterwards now resolve against the executable's folder, whatever
			// directory it was launched from.
			Directory.SetCurrentDirectory(ExecutingPath);
			GraphicsSettings.LoadGraphicsSettings();
			using (Syrovio.Syrovio game = new Syrovio.Syrovio()) {
				game.Run();
			}
			// Reached only after the game has been disposed; the process ends with an unhandled
			// exception instead of returning.
			throw new Exception("Abort to avoid signal unloading stuff :oS");
		}
	}
}
