using System;

namespace Syrovio
{
	/// <summary>
	/// Delegate invoked by the event ComparingPlayerStats
	/// </summary>
	public delegate void AchievementManagerDelegate();
}
