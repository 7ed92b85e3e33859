namespace TalnoNo
{
    /// <summary>
    /// Goodie for the artillery squad. Its cost, texts and pictures are filled by the campaign issue.
    /// </summary>
    class GdBomb : Goodie
    {
        public GdBomb()
        {
            this.amount = 1;
            this.name = Resources.bombName;
            this.shortName = "artillery";
            this.zedpediaName = "artillery";
        }

        public override void OnPurchase(string name, Player player)
        {
            player.AddMaxBombs(this.amount, name);
        }
    }
}
