/*
 * Difficulty multipliers, each a three-element static array indexed by difficulty, where index 2
 * gives factor 1 for enemy speed, rewind speed and respawn time.
 */
namespace Logic
{
    public class GameDifficultySettings
    {
        public GameDifficultySettings()
        {
        }

        public static float[] EnemiesSpeedFactor = new float[] { 0.75f, 0.9f, 1f };
        public static float[] RewindSpeedFactor = new float[] { 1.25f, 1.1f, 1f };
        public static float[] RespawnTimeFactor = new float[] { -1f, 1.5f, 1f };
        public static float[] ScoreMultiplier = new float[] { 1f, 1.5f, 2f };

    }
}
