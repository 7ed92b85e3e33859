using System;

namespace TalnoNo
{
    /// <summary>
    /// Container to hold game options.
    /// </summary>
    [Serializable]
    public class OptionsData : DataFormat
    {
        // Defintions
        public bool IsPaxDemo=false;

        public int VideoWidth = 1024;
        public int VideoHeight = 768;
        public bool fullscreen = false;
        public bool isNetbookMode = false;
        /// <summary>
        /// Volumes are kept as 0-100 integers and multiplied by Constants.systemVolumeModifier
        /// where they are applied.
        /// </summary>
        public int soundVolume = 100;     // 0-100
        public int musicVolume = 60;      // 0-100
        public int playerCount = 1;

        // GLOBAL CONTROLS
        public int p1_select = 0;       // north attack etc
        public int p1_action = 2;
        public int p1_deselect = 1;
        public int p1_prev = 4;
        public int p1_next = 5;

        public int p2_select = 0;       // north attack etc
        public int p2_action = 2;
        public int p2_deselect = 1;
        public int p2_prev = 4;
        public int p2_next = 5;

        public bool vsync = true;
        public int framelimit = 60;

        /// <summary>
        /// true = use alternate sprites
        /// </summary>
        public bool colorblind = false;

        /// <summary>
        /// Display tips along bottom
        /// </summary>
        public bool zedtips = true;

        public bool squadnumbers = false;
    }
}
