/*
 * Callback signatures: one parameterless, used for leaving screens, and two taking only a sender.
 */
namespace SyrovioGame
{
    public delegate void InGameScreensDelegate();

    public delegate void GameEventDelegate(object sender);
    public delegate void InGameUIDelegate(object sender);
}
