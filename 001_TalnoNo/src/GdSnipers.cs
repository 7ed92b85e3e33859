namespace TalnoNo
{
    /// <summary>
    /// Goodie for the snipers squad. Its cost, texts and pictures are filled by the campaign issue.
    /// </summary>
    class GdSnipers : Goodie
    {
        public GdSnipers()
        {
            this.amount = 1;
            this.name = Resources.sniperName;
            this.shortName = "snipers";
            this.zedpediaName = "sniper";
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
