namespace TalnoNo
{
    /// <summary>
    /// Goodie for the landmines squad. Its cost, texts and pictures are filled by the campaign issue.
    /// </summary>
    class GdLandmine : Goodie
    {
        public GdLandmine()
        {
            this.amount = 1;
            this.name = Resources.landmine;
            this.shortName = "landmines";
            this.zedpediaName = "landmine";
        }

        public override void OnPurchase(string name, Player player)
        {
            player.AddLandmines(name, this.amount);
        }
    }
}
