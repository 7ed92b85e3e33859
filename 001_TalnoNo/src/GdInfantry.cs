/*
 * Shop item for infantry costing 120. Each purchase builds a new InfantryMode and gives it its
 * squad name first. It then hands that same object to the player both as a merc base and as a
 * control mode.
 */
namespace TalnoNo
{
    /// <summary>
    /// Goodie for the infantry squad.
    /// </summary>
    class GdInfantry : Goodie
    {
        public GdInfantry()
        {
            this.amount = 1;
            this.name = Resources.infantryName;
            this.shortName = "infantry";
            this.zedpediaName = "infantry";
            this.description = "Infantry. Holds a street and shoots Zed.";
            this.iconImage = Sprites.civilianIcon;
            this.photoImage = Sprites.Photos.zed;
            this.cost = 120;
        }

        public override void OnPurchase(string name, Player player)
        {
            ControlMode infantry = new InfantryMode();
            infantry.SetSquadName(name);
            player.AddMercBase(infantry);
            player.AddMode(infantry);
        }
    }
}
