using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// The loaded texture sheets and fonts, and the step-by-step loading the load screen drives:
    /// each Load call loads one item and returns true while its kind still has items to load.
    /// </summary>
    public static class Assets
    {
        /// <summary>
        /// Texture sheets, content/textures/&lt;name&gt;.png. Sheet 0 is the one the 3D world draws with.
        /// </summary>
        public enum Images
        {
            world,
            menu,
            geoscape,
            particles
        }

        /// <summary>
        /// Font family and character size: content/fonts/&lt;family&gt;.ttf at the size in the last three digits.
        /// </summary>
        public enum Fonts
        {
            accid018, accid027, accid036, accid045, accid063, accid099,
            din015, din018, din027, din036,
            dustismo018, dustismo027, dustismo036,
            dustismoi015, dustismoi018, dustismoi027, dustismoi036,
            fette027, fette036, fette054,
            share018, share027,
            typolatin027, typolatin045,
            veteran018, veteran027
        }

        public static ScreenManager screenManager;
        public static Image[] textures;
        public static Font[] fonts;

        private static int textureIndex;
        private static int fontIndex;
        private static int soundStep;

        private static int SoundFileCount
        {
            get { return screenManager.audiomanager.RawFileNames.Length; }
        }

        /// <summary>
        /// The number of load steps: sheets, fonts, and the sounds (sizing the buffers, each file,
        /// the cues, the music). Call after AudioManager.GenerateListing.
        /// </summary>
        public static int GetAssetCount()
        {
            return Enum.GetValues(typeof(Images)).Length + Enum.GetValues(typeof(Fonts)).Length + SoundFileCount + 3;
        }

        public static void SetupAssets()
        {
            textures = new Image[Enum.GetValues(typeof(Images)).Length];
            fonts = new Font[Enum.GetValues(typeof(Fonts)).Length];
            textureIndex = 0;
            fontIndex = 0;
            soundStep = 0;
        }

        private static Image LoadTexture(int index)
        {
            Image image = new Image(Helpers.ContentPath("content", "textures", ((Images)index).ToString() + ".png"));
            image.Smooth = false;
            return image;
        }

        public static bool LoadTextures()
        {
            if (textureIndex >= textures.Length)
                return false;
            textures[textureIndex] = LoadTexture(textureIndex);
            textureIndex++;
            return true;
        }

        public static bool LoadFonts()
        {
            if (fontIndex >= fonts.Length)
                return false;
            string name = ((Fonts)fontIndex).ToString();
            string family = name.Substring(0, name.Length - 3);
            fonts[fontIndex] = new Font(Helpers.ContentPath("content", "fonts", family + ".ttf"), uint.Parse(name.Substring(name.Length - 3)));
            fontIndex++;
            return true;
        }

        public static bool LoadSounds()
        {
            int files = SoundFileCount;
            if (soundStep > files + 2)
                return false;
            if (soundStep == 0)
                screenManager.audiomanager.InitializeSoundBuffer();
            else if (soundStep <= files)
                screenManager.audiomanager.LoadSoundBuffer(soundStep - 1);
            else if (soundStep == files + 1)
                screenManager.audiomanager.Initialize();
            else
                screenManager.audiomanager.LoadMusic();
            soundStep++;
            return true;
        }

        /// <summary>
        /// Loads every sheet again, for a new window.
        /// </summary>
        public static void ReloadTextures()
        {
            for (int i = 0; i < textures.Length; i++)
            {
                if (textures[i] != null)
                    textures[i].Dispose();
                textures[i] = LoadTexture(i);
            }
        }
    }
}
