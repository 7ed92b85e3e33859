namespace TalnoNo
{
    /// <summary>
    /// The four fixed tracks, in the order music.txt lists them first.
    /// </summary>
    public enum MusicTypes
    {
        titlepage,
        geoscape,
        victory,
        defeat
    }
}
