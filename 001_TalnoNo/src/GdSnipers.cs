/*
 * Shop item for snipers costing 120. As with infantry, each purchase makes a fresh SniperMode and
 * gives it the chosen squad name. It then registers that one object with the player as both merc
 * base and control mode.
 */
namespace TalnoNo
{
    /// <summary>
    /// Goodie for the snipers squad.
    /// </summary>
    class GdSnipers : Goodie
    {
        public GdSnipers()
        {
            this.amount = 1;
            this.name = Resources.sniperName;
            this.shortName = "snipers";
            this.zedpediaName = "sniper";
            this.description = "Snipers. Pick off Zed from a rooftop.";
            this.iconImage = Sprites.civilianIcon;
            this.photoImage = Sprites.Photos.zed;
            this.cost = 120;
        }

        public override void OnPurchase(string name, Player player)
        {
            ControlMode snipers = new SniperMode();
            snipers.SetSquadName(name);
            player.AddMercBase(snipers);
            player.AddMode(snipers);
        }
    }
}
