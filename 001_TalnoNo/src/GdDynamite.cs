namespace TalnoNo
{
    /// <summary>
    /// Goodie for the dynamite squad. Its cost, texts and pictures are filled by the campaign issue.
    /// </summary>
    class GdDynamite : Goodie
    {
        public GdDynamite()
        {
            this.amount = 1;
            this.name = Resources.dynamiteName;
            this.shortName = "dynamite";
            this.zedpediaName = "dynamite";
        }

        public override void OnPurchase(string name, Player player)
        {
            player.AddMaxDynamite(this.amount, name);
        }
    }
}
