namespace TalnoNo
{
    /// <summary>
    /// Short name for the CityScape state the tutorial arrows test.
    /// </summary>
    public static class CityState
    {
        public const CityScape.CityScapeState viewingMap = CityScape.CityScapeState.viewingMap;
    }
}
