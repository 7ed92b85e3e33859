namespace Syrovio
{
	public enum AchievementType
	{
		ScreenCleared, // Normal
		ScreenClearedTimeTrial, // Time Attack
		AllStarsInScreen, // Booster
		EnemyKilled, // Normal/Booster
		AcquirePowerUp, // Normal/Booster
		NoLivesLost,
		Chapter1Completed, // Normal
		Chapter2Completed, // Normal
		Chapter3Completed, // Normal
		Chapter4Completed, // Normal
		GameCompletedNormal, // Booster
		GameCompletedTimeTrial, // Time Attack
		AllStarsGameNormal, // Booster
		AllStarsGameTimeTrial, // Time Attack
		FinishWith5Enemies, 
		FinishWitn1SecLeft,
		KillEnemyInIce, 
		FinishWith2Crabs,
		/// <summary>
		/// Kept last as the count of achievement kinds; new kinds go before it so it stays equal to
		/// the number of entries.
		/// </summary>
		NumAchievements
	}
}
