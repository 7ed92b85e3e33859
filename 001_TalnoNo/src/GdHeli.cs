namespace TalnoNo
{
    /// <summary>
    /// Goodie of the evac helicopter, which every player has from the start (HeliMode). Its cost,
    /// texts and pictures are filled by the campaign issue.
    /// </summary>
    class GdHeli : Goodie
    {
        public GdHeli()
        {
            this.amount = 1;
            this.name = Resources.heliName;
            this.shortName = "evac heli";
            this.zedpediaName = "helicopter";
        }

        public override void OnPurchase(string name, Player player)
        {
            // Every player starts with the helicopter; hiring gives nothing more.
        }
    }
}
