namespace TalnoNo
{
    /// <summary>
    /// Compass direction of a tile, roof or map edge.
    /// </summary>
    public enum Cardinal
    {
        north,
        east,
        south,
        west
    }
}
