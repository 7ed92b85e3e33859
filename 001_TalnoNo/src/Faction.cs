namespace TalnoNo
{
    /// <summary>
    /// Owner of a territory.
    /// </summary>
    public enum Faction
    {
        human,
        zombie,
        none
    }
}
