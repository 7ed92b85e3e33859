namespace TalnoNo
{
    /// <summary>
    /// Goodie of the evac helicopter, which every player has from the start (HeliMode).
    /// </summary>
    class GdHeli : Goodie
    {
        public GdHeli()
        {
            this.amount = 1;
            this.name = Resources.heliName;
            this.shortName = "evac heli";
            this.zedpediaName = "helicopter";
            this.description = "The evac helicopter. Carries civilians out.";
            this.iconImage = Sprites.helicopter.icon;
            this.photoImage = Sprites.Photos.zed;
            this.cost = 0;
        }

        public override bool RequiresNaming(Player player)
        {
            return false;
        }

        public override void OnPurchase(string name, Player player)
        {
            // Every player starts with the helicopter; hiring gives nothing more.
        }
    }
}
