namespace TalnoNo
{
    /// <summary>
    /// Goodie for the zed bait squad. Its cost, texts and pictures are filled by the campaign issue.
    /// </summary>
    class GdNectar : Goodie
    {
        public GdNectar()
        {
            this.amount = 1;
            this.name = Resources.nectarName;
            this.shortName = "zed bait";
            this.zedpediaName = "nectar";
        }

        public override void OnPurchase(string name, Player player)
        {
            player.AddNectarBomb(name);
        }
    }
}
