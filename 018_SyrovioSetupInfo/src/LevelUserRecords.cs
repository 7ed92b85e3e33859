using System.Diagnostics;
namespace SyrovioSetupInfo 
{
	/// <summary>
	/// Stores user records for a given level, per-game type and overall
	/// </summary>
	public class LevelUserRecords
	{
		public LevelUserRecords()
		{
			// One flag per game type: 0 normal, 1 time trial, 2 co-op, as UnlockLevel sets them.
			Unlocked = new bool[3];
			RatingNormal = GameRating.D;
			RatingTimeTrial = GameRating.D;
			RatingCoop = GameRating.D;
		}

		/// <summary>
		/// The name of the leve these records belongs to
		/// </summary>
		public string LevelName { get; set; }

		/// <summary>
		/// If this level is unlocked for all game types
		/// </summary>
		public bool[] Unlocked { get; set; }

		/// <summary>
		/// The best score for normal game mode
		/// </summary>
		public int BestScoreNormal { get; set; }
		/// <summary>
		/// The best rating for normal game mode
		/// </summary>
		public GameRating RatingNormal { get; set; }
		/// <summary>
		/// The best score for the time trial game mode
		/// </summary>
		public int BestScoreTimeTrial { get; set; }
		/// <summary>
		/// The best rating for time trial game mode
		/// </summary>
		public GameRating RatingTimeTrial { get; set; }
		/// <summary>
		/// The best score for co-op game mode
		/// </summary>
		public int BestScoreCoop { get; set; }
		/// <summary>
		/// The best rating for the co-op game mode
		/// </summary>
		public GameRating RatingCoop { get; set; }

		/// <summary>
		/// Unlocks for a game type
		/// </summary>
		public void UnlockLevel(GameType gameType)
		{
			switch (gameType)
			{
				case GameType.NormalGame:
					{
						Unlocked[0] = true;
					} break;
				case GameType.TimeTrial:
					{
						Unlocked[1] = true;
					} break;
				case GameType.CoopGame:
					{
						Unlocked[2] = true;
					} break;
				default:
					{
						// Unknown types change nothing in release builds.
						Debug.Assert(false, "Unknown game type: " + gameType);
					} break;

			}
		}
	}
}
