namespace TalnoNo
{
    /// <summary>
    /// Compass direction of a tile, roof or map edge; one bit each, so SpawnManager can combine map sides.
    /// </summary>
    [System.Flags]
    public enum Cardinal
    {
        north = 1,
        east = 2,
        south = 4,
        west = 8
    }
}
