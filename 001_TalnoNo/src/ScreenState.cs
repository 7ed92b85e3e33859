namespace TalnoNo
{
    /// <summary>
    /// Life cycle of a screen: it fades in, is active, fades out, and once deactivated the
    /// ScreenManager removes it at the end of the frame.
    /// </summary>
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Deactivated
    }
}
