namespace SyrovioSetupInfo
{
    // if the name is changed, we also need to update the xml save/load files!
    public enum GameRating
    {
        A,
        B,
        C,
        D
    }

    // if the name is changed, we also need to update the xml save/load files!
    public enum EnemyType
    {
        PingPong = 0,
        Jellyfish,
        Worm,
        Hunter,
        Kamikaze,
        Mine,
        Bomber,
        Wall,
        Lava,
        SlowDownArea,
        BackgroundMonster,
        BackgroundFishBank,
        PowerUp,
        Crab
    }

    // if the name is changed, we also need to update the xml save/load files!
    public enum PowerUpType
    {
        ScoreMultiplicator = 0,
        SlowDownEnemies,
        Shield,
        Time,
        ExtraLife,
        Invulnerability,
        /// <summary>
        /// A count of the values above, not a real power-up; it must stay last.
        /// </summary>
        NumPowerUpTypes
    }
}
