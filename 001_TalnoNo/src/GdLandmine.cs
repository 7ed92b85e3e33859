/*
 * Shop item for landmines costing 80. Buying it passes the squad name and an amount of one to
 * Player.AddLandmines, name first, the reverse of the order artillery and dynamite use.
 */
namespace TalnoNo
{
    /// <summary>
    /// Goodie for the landmines squad.
    /// </summary>
    class GdLandmine : Goodie
    {
        public GdLandmine()
        {
            this.amount = 1;
            this.name = Resources.landmine;
            this.shortName = "landmines";
            this.zedpediaName = "landmine";
            this.description = "Landmines. Zed walking over them explode.";
            this.iconImage = Sprites.menu.bombIcon;
            this.photoImage = Sprites.Photos.zed;
            this.cost = 80;
        }

        public override void OnPurchase(string name, Player player)
        {
            player.AddLandmines(name, this.amount);
        }
    }
}
