namespace TalnoNo
{
    /// <summary>
    /// Goodie for the infantry squad. Its cost, texts and pictures are filled by the campaign issue.
    /// </summary>
    class GdInfantry : Goodie
    {
        public GdInfantry()
        {
            this.amount = 1;
            this.name = Resources.infantryName;
            this.shortName = "infantry";
            this.zedpediaName = "infantry";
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
