/*
 * Shop item for dynamite costing 80. Buying it adds its amount of one to the player's maximum
 * dynamite under the given name, rather than creating a new squad mode.
 */
namespace TalnoNo
{
    /// <summary>
    /// Goodie for the dynamite squad.
    /// </summary>
    class GdDynamite : Goodie
    {
        public GdDynamite()
        {
            this.amount = 1;
            this.name = Resources.dynamiteName;
            this.shortName = "dynamite";
            this.zedpediaName = "dynamite";
            this.description = "Dynamite. Blows up a building and whoever is near.";
            this.iconImage = Sprites.menu.bombIcon;
            this.photoImage = Sprites.Photos.zed;
            this.cost = 80;
        }

        public override void OnPurchase(string name, Player player)
        {
            player.AddMaxDynamite(this.amount, name);
        }
    }
}
