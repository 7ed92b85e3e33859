namespace TalnoNo
{
    /// <summary>
    /// Mission goal: rescue civilians, or burn the city out (scorched earth).
    /// </summary>
    public enum MissionType
    {
        rescue,
        scorchedEarth
    }
}
