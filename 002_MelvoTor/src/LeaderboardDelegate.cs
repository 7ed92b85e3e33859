/*
 * Callback signature that passes a LeaderboardsManager and a result object to subscribers.
 */
namespace MelvoTor
{
    public delegate void LeaderboardDelegate(LeaderboardsManager sender, LeaderboardsEventArgs args);
}
