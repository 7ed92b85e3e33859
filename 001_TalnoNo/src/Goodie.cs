using System;

namespace TalnoNo
{
    /// <summary>
    /// A mercenary squad that can be found in a territory and hired (the Gd* types): its names,
    /// texts, pictures and cost, and what hiring it gives the player (OnPurchase).
    /// The data is kept here; the map icon and info box are written by the campaign issue.
    /// </summary>
    public class Goodie
    {
        protected string name;
        protected string shortName;
        protected string description;
        protected string zedpediaName;
        protected SpriteData iconImage;
        protected SpriteData photoImage;
        protected int amount;
        protected int cost;
        protected float minX;
        protected float maxX;

        private string squadName;

        public bool isPurchased;
        /// <summary>
        /// Territory the goodie was found in.
        /// </summary>
        public int originTerritory;

        public Goodie()
        {
        }

        public string Name { get { return name; } }
        public string SquadName { get { return squadName; } }
        public string shortname { get { return shortName; } }
        public string Description { get { return description; } }
        public string ZedpediaString { get { return zedpediaName; } }
        public SpriteData iconimage { get { return iconImage; } }
        public SpriteData PhotoImage { get { return photoImage; } }
        public int Cost { get { return cost; } }

        public void SetSquadName(string value)
        {
            squadName = value;
        }

        /// <summary>
        /// Shows an already hired squad: takes its squad name from the mode.
        /// </summary>
        public void SetInfo(ControlMode mode)
        {
            squadName = mode.SquadName;
        }

        public bool RequiresNaming(Player player)
        {
            throw new NotImplementedException();
        }

        public void DrawTerritoryIcon(int x, int y, float transition, bool isHovering, int index)
        {
            throw new NotImplementedException();
        }

        public void DrawInfoBox(int x, int y)
        {
            throw new NotImplementedException();
        }

        public virtual void OnPurchase(string name, Player player)
        {
        }
    }
}
