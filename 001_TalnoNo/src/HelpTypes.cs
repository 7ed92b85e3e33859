namespace TalnoNo
{
    /// <summary>
    /// Zedpedia entry names for the help icons (HelpSystem.AddItem takes the entry name as a
    /// string).
    /// </summary>
    public static class HelpTypes
    {
        public const string missiontypes = "missiontypes";
        public const string assaultmission = "assaultmission";
    }
}
