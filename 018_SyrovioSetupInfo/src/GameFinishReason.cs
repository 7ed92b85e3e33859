namespace SyrovioSetupInfo
{
    /// <summary>
    /// How a level ended.
    /// </summary>
    public enum GameFinishReason
    {
        /// <summary>
        /// The player finished the level normally (ie, by achieving the target)
        /// </summary>
        PlayerWins,

        /// <summary>
        /// The player lost the level (no more lives or time run out)
        /// </summary>
        PlayerLoses,

        /// <summary>
        /// The player quit the level through the in-game menu
        /// </summary>
        QuitThroughMenu,

        /// <summary>
        /// The gamer playing the level signed out or changed
        /// </summary>
        LostControlOfGamepad
    }
}
