namespace TalnoNo
{
    using System;

    /// <summary>
    /// Saved campaign state; every field must stay serializable.
    /// </summary>
    [Serializable]
    public class CampaignData : DataFormat
    {
        public string modName;
        public string savefile;        // Campaign name for a gameplay save file

        public int dateYear;             // game timestamp; to determine boss referral countdowns, as well as other calendar events
        public int dateMonth;

        public Territory[] territories;   // data for all territories
        /// <summary>
        /// A two-dimensional array; serializers that cannot handle multidimensional arrays will
        /// fail on it.
        /// </summary>
        public int[,] regions;
        
        public Player player;
        public int currentAssaultTerritory;
        public int currentPhase;          // index of the month's phase running when saved (GeoScape's order)

        public CampaignData()
        {
        }
    }
}
