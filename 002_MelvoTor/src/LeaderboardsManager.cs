/*
 * Has only an empty constructor, and serves as the sender type in LeaderboardDelegate.
 */
namespace MelvoTor
{
    public class LeaderboardsManager
    {
        public LeaderboardsManager()
        {
        }

    }
}
