namespace TalnoNo
{
    /// <summary>
    /// Which point of a sprite or string is placed at the given position.
    /// </summary>
    public enum TextAlign
    {
        CenterCenter,
        leftTop,
        leftCenter,
        leftBottom,
        CenterTop,
        CenterBottom,
        RightTop,
        RightCenter,
        RightBottom
    }
}
