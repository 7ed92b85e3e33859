using System;

namespace Syrovio.Achievements
{
	/// <summary>
	/// Delegate used to listen to activation of an achievement
	/// </summary>
	/// <param name="achievement">Achievement that has been activated</param>
	public delegate void AchievementDelegate(BaseAchievement achievement);
}
