namespace TalnoNo
{
    /// <summary>
    /// Goodie for the zed bait squad.
    /// </summary>
    class GdNectar : Goodie
    {
        public GdNectar()
        {
            this.amount = 1;
            this.name = Resources.nectarName;
            this.shortName = "zed bait";
            this.zedpediaName = "nectar";
            this.description = "Zed bait. Lures Zed to one spot.";
            this.iconImage = Sprites.civilianIcon;
            this.photoImage = Sprites.Photos.zed;
            this.cost = 60;
        }

        /// <summary>
        /// The player has one bait squad at most (Player.AddNectarBomb); a second contract needs
        /// no name.
        /// </summary>
        public override bool RequiresNaming(Player player)
        {
            for (int i = 0; i < player.controlmodes.Length; i++)
            {
                if (player.controlmodes[i] is NectarMode)
                    return false;
            }
            return true;
        }

        public override void OnPurchase(string name, Player player)
        {
            player.AddNectarBomb(name);
        }
    }
}
