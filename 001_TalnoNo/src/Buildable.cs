/*
 * Base type for objects the player can build. It holds a name, a button color and a word-wrapped
 * tooltip, and exposes virtual hooks for building, drawing costs and drawing hover icons. The
 * default hooks do nothing, and OnBuild returns false.
 */
using SFML;
using SFML.Graphics;
using SFML.Window;

namespace TalnoNo
{
    /// <summary>
    /// Represents an object in the world which can be constructed by the player
    /// </summary>
    public class Buildable 
    {
        protected string name;
        protected Color buttonColor;
        private string tooltip;
        private int tooltipHeight = 0;
        private int tooltipWidth = 300;
        
        public Buildable()
        {
   
        }

        public string Name
        {
            get { return name; }
        }

        public Color ButtonColor
        {
            get { return buttonColor; }
        }

        public string Tooltip
        {
            get { return tooltip; }
        }

        public int TooltipHeight
        {
            get { return tooltipHeight; }
        }

        public int TooltipWidth
        {
            get { return tooltipWidth; }
        }

        /// <summary>
        /// Wraps the text to the tooltip width of 300 in share018 at scale .6, then measures the
        /// wrapped height; until this runs, Tooltip is null and TooltipHeight is 0.
        /// </summary>
        public void SetTooltip(string text)
        {
            tooltip = Assets.screenManager.drawmanager.StringWrap(text, tooltipWidth, Assets.Fonts.share018, .6f);
            tooltipHeight = (int)Assets.screenManager.drawmanager.GetStringHeight(tooltip, Assets.Fonts.share018, .6f);
        }

        public virtual bool OnBuild(GeoScape geoscape, int cursorX, int cursorY)
        {
            return false;
        }

        public virtual void DrawCost(Vector2 boxPos, Player player)
        {

        }

        public virtual void DrawHoverIcon(int cursorX, int cursorY)
        {
        }
    }
}
