using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// A mercenary squad that can be found in a territory and hired (the Gd* types): its names,
    /// texts, pictures and cost, and what hiring it gives the player (OnPurchase).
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

        /// <summary>
        /// Whether hiring asks for a squad name (NameSelector): a new squad does.
        /// </summary>
        public virtual bool RequiresNaming(Player player)
        {
            return true;
        }

        /// <summary>
        /// The goodie's icon beside a territory's capital (tile x, y), bobbing and growing while
        /// the territory is hovered.
        /// </summary>
        public void DrawTerritoryIcon(int x, int y, float transition, bool isHovering, int index)
        {
            Vector2 pos = Helpers.GetCoordsFromWorld(x * Constants.TILESIZE, y * Constants.TILESIZE) + new Vector2(28, -28);
            pos.Y += Helpers.Pulse(3, 3);
            float size = Helpers.Lerp(0.8f, 1.1f, transition);
            Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, pos + new Vector2(2, 2), new Color(0, 0, 0, 128), 0, size * 1.2f);
            Assets.screenManager.drawmanager.Draw(Sprites.menu.circle24, pos, Constants.MERCSCOLOR, 0, size * 1.2f);
            Assets.screenManager.drawmanager.Draw(iconImage, pos, isHovering ? Color.White : new Color(240, 240, 240), 0, size * 0.6f);
        }

        /// <summary>
        /// Name, description and price in a box beside the territory's capital (tile x, y).
        /// </summary>
        public void DrawInfoBox(int x, int y)
        {
            Vector2 pos = Helpers.GetCoordsFromWorld(x * Constants.TILESIZE, y * Constants.TILESIZE) + new Vector2(44, -44);
            string text = description ?? string.Empty;
            int width = (int)Math.Max(160, Math.Max(Assets.screenManager.drawmanager.GetStringWidth(name, Assets.Fonts.accid018, 0.6f),
                Assets.screenManager.drawmanager.GetStringWidth(text, Assets.Fonts.share018, 0.6f))) + 12;
            Assets.screenManager.drawmanager.Draw(Sprites.blank, pos, new Color(0, 0, 0, 208), 0, new Vector2(0, 0), new Vector2(width, 62));
            Assets.screenManager.drawmanager.DrawBorder((int)pos.X, (int)pos.Y, width, 62, Constants.MERCSCOLOR);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid018, "MERCENARIES: " + name, pos + new Vector2(6, 2), Constants.MERCSCOLOR, 0, TextAlign.leftTop, 0.6f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, text, pos + new Vector2(6, 22), Color.White, 0, TextAlign.leftTop, 0.6f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, string.Format("Contract: {0} supplies", cost), pos + new Vector2(6, 40), new Color(255, 200, 0), 0, TextAlign.leftTop, 0.6f);
        }

        public virtual void OnPurchase(string name, Player player)
        {
        }
    }
}
