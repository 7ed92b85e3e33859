/*
 * Shop item for artillery. Its constructor fixes its names, texts, images and a cost of 100, and
 * buying it adds its amount of one to the player's bomb maximum under the given name.
 */
namespace TalnoNo
{
    /// <summary>
    /// Goodie for the artillery squad.
    /// </summary>
    class GdBomb : Goodie
    {
        public GdBomb()
        {
            this.amount = 1;
            this.name = Resources.bombName;
            this.shortName = "artillery";
            this.zedpediaName = "artillery";
            this.description = "Artillery. Shells a city block from afar.";
            this.iconImage = Sprites.menu.bombIcon;
            this.photoImage = Sprites.Photos.zed;
            this.cost = 100;
        }

        public override void OnPurchase(string name, Player player)
        {
            player.AddMaxBombs(this.amount, name);
        }
    }
}
