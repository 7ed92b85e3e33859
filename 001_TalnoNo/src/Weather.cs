namespace TalnoNo
{
    /// <summary>
    /// Mission weather set by an event card.
    /// </summary>
    public enum Weather
    {
        clear,
        rain
    }
}
