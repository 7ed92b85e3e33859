using System;

namespace TalnoNo
{
    /// <summary>
    /// One mod in a list (local mods or the file share): its manifest fields, the shortened
    /// forms the list shows, its ratings and where it is.
    /// </summary>
    public class ModEntry
    {
        public string name;
        public string nameDisplay;
        public string author;
        public string authorDisplay;
        public string description;
        public string descriptionDisplay;
        public string date;
        public string fullPath;
        public DateTime dateRaw;
        public int ratingsUp;
        public int ratingsDown;
        public float flashTransition;
        public bool isOnline;
        public bool isDownloaded;
        public bool existsOnServer;

        public ModEntry()
        {
        }

        /// <summary>
        /// Shortens the name to fit the given width in the list font.
        /// </summary>
        public void SetNameDisplay(int width)
        {
            nameDisplay = Helpers.StringDisplayTruncate(name, width, Assets.Fonts.share018, 0.6f);
        }

        public void SetAuthorDisplay(int width)
        {
            authorDisplay = Helpers.StringDisplayTruncate(author, width, Assets.Fonts.share018, 0.6f);
        }
    }
}
