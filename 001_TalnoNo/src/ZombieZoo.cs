namespace TalnoNo
{
    /// <summary>
    /// The "Zombie Zoo" mission: a CityScape with the sleigh gunship and santa bombs, counting
    /// kills by weapon and the bombs left. Nothing in the game creates it; declared so the
    /// sleigh and the power-ups that count into it build.
    /// </summary>
    public class ZombieZoo : CityScape
    {
        public int bombCount;
        public int killcount;
        public int killcount_Bomb;
        public int killcount_MG;

        public ZombieZoo(GeoScape geoscape, int territoryIndex, MissionType missionType, int seed, int rescueThreshold)
            : base(geoscape, territoryIndex, missionType, seed, rescueThreshold)
        {
        }
    }
}
