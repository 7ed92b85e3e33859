/*
 * Holds the graphics options as process-wide statics and persists them as XML in an AlviTra
 * subfolder of the user's application data folder. Loading copies the fields of a
 * GraphicsSettingsSetup into the statics, and saving copies them back out, so the two sets of
 * fields must be kept in step.
 */
using System;
using Shared;
using Shared.Utils;
using Shared.Graphics;
using System.Xml.Serialization;

namespace Graphics
{
    public class GraphicsSettings
    {
        /// <summary>
        /// Serializable mirror of the static fields below, with the same defaults.
        /// </summary>
        public class GraphicsSettingsSetup
        {
            public GraphicsDetail graphicsDetailLevel = GraphicsDetail.High;
            public int screenResX = 1280;
            public int screenResY = 720;
            public bool fullscreen = false;
        }

        public static GraphicsDetail GraphicsDetailLevel = GraphicsDetail.High;

        /// <summary>
        /// Indexed by (int)GraphicsDetailLevel; only index 0 gets a non-empty prefix.
        /// </summary>
        public static string[] GraphicsDetailCharacterPrefixes = {"Low_","",""};

        public static int ScreenResolutionX = 1280;
        public static int ScreenResolutionY = 720;
        public static bool Fullscreen = false;

        public static string GraphicsDetailCharacterPrefix
        {
            get { return GraphicsDetailCharacterPrefixes[(int)GraphicsDetailLevel]; }
        }
        
        public static void LoadGraphicsSettings()
        {
            string filename = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            filename = System.IO.Path.Combine(filename, "AlviTra/GraphicsSettings.xml");
            GraphicsSettingsSetup settings = GenericIO<GraphicsSettingsSetup>.Load(filename, new Type[0]);
            // When loading yields null, the statics keep their current values.
            if (settings != null)
            {
                GraphicsDetailLevel = settings.graphicsDetailLevel;
                ScreenResolutionX = settings.screenResX;
                ScreenResolutionY = settings.screenResY;
                Fullscreen = settings.fullscreen;
            }
        }

        public static void SaveGraphicsSettings()
        {
            string filename = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            filename = System.IO.Path.Combine(filename, "AlviTra/GraphicsSettings.xml");
            GraphicsSettingsSetup settings = new GraphicsSettingsSetup();
            settings.graphicsDetailLevel = GraphicsDetailLevel;
            settings.screenResX = ScreenResolutionX;
            settings.screenResY = ScreenResolutionY;
            settings.fullscreen = Fullscreen;
            // A failed save is only logged, and the in-memory settings stay in effect.
            if (!GenericIO<GraphicsSettingsSetup>.Save(settings, filename, new Type[0]))
                Log.WriteLine("Error saving graphics settings to file!");
        }
    }
}
