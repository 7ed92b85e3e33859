namespace TalnoNo
{
    /// <summary>
    /// Fade state of a queued message.
    /// </summary>
    public enum MessageState
    {
        TransitionOn,
        Active,
        TransitionOff
    }
}
