using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Per-tile list of the zombies standing on it this frame (World.SetZombieTile): their
    /// positions and indexes into World.persons, maxIndex of them in use.
    /// </summary>
    public class ZombieTile
    {
        public int maxIndex;
        public Vector2[] characterPosition = new Vector2[Constants.MAXPERSONSPERTILE];
        public int[] characterIndex = new int[Constants.MAXPERSONSPERTILE];
    }

    /// <summary>
    /// Per-tile list of the people standing on it this frame (World.SetPersonTile).
    /// </summary>
    public class PeopleTile
    {
        public int maxIndex;
        public int[] characterIndex = new int[Constants.MAXPERSONSPERTILE];
    }
}
