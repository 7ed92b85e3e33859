namespace TalnoNo
{
    using System;

    /// <summary>
    /// Container to the profile statistics.
    /// </summary>
    [Serializable]
    public class ProfileData : DataFormat
    {
        public string name;                 // Profile name (windows login name)

        public int[] stat_kills;
        public int stat_rescues;
        public int stat_scientists;
        public int stat_missions;
        public int[] stat_medals;
        public int stat_llamas;

        public string[] comicsUnlocked;

        public bool hasCompletedCampaign; // determines if "new game+" menu options are unlocked

        public ProfileData()
        {

        }

        /// <summary>
        /// Adds a unlocked comic name to the grid
        /// </summary>
        /// <param name="comicName"></param>
        /// <returns>success flag</returns>
        public bool AddComic(string comicName)
        {
            int index = FreeComicIndex();
            if (index < 0)
                return false;
            comicsUnlocked[index] = comicName;
            return true;
        }

        public int FreeComicIndex()
        {
            if (comicsUnlocked == null)
                return -1;
            for (int i = 0; i < comicsUnlocked.Length; i++)
            {
                // Null and empty string both count as free slots.
                if (string.IsNullOrEmpty(comicsUnlocked[i]))
                    return i;
            }
            return -1;
        }

        public bool HasComic(string comicName)
        {
            // Unlike FreeComicIndex, this throws when comicsUnlocked is null. The compare is
            // case-sensitive.
            for (int i = 0; i < comicsUnlocked.Length; i++)
            {
                if (string.Compare(comicsUnlocked[i], comicName) == 0)
                    return true;
            }
            return false;
        }
    }
}
