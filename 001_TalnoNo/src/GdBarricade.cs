/*
 * Shop item that costs 150 and, when bought, raises the buying player's barricade limit by its
 * amount of 1, passing the purchase name along.
 */
namespace TalnoNo
{
    class GdBarricade : Goodie
    {
        public GdBarricade()
        {
            this.amount = 1;
            this.name = Resources.barricadeName;
            this.shortName = "barricade";
            this.description = "Barricades. Diverts foot traffic.";
            this.iconImage = Sprites.Barricade.icon;
            this.photoImage = Sprites.Photos.barrier;
            this.zedpediaName = "barricade";

            this.cost = 150;

            minX = 0f;
			maxX = .4f;
        }

        public override void OnPurchase(string name, Player player)
        {
            player.AddMaxBarricades(this.amount,name);
        }

    }
}
