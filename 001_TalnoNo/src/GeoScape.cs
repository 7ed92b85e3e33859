using System;

namespace TalnoNo
{
    /// <summary>
    /// The campaign's strategy map: the territories and their regions, the player, the date,
    /// the camera, the month's phases in turn, the zeppelins and the top bar, and saving.
    /// A null CampaignData starts a new campaign. The members the other classes use are
    /// declared here; the map itself is written by the campaign issue.
    /// </summary>
    public class GeoScape : Screen
    {
        private Territory[] territories;
        private Player player;
        private int hoverTerritory = -1;
        private int dateMonth;
        private int dateYear;
        private int[,] regions;

        public int currentAssaultTerritory = -1;
        public GeoCamera camera1;
        public HelpSystem helpsystem;

        public GeoScape(CampaignData data, int victoryPoints, bool[] modifiers)
        {
            throw new NotImplementedException();
        }

        public Territory[] Territories { get { return territories; } }
        public Player player1 { get { return player; } }
        public int HoverTerritory { get { return hoverTerritory; } }
        public int DateMonth { get { return dateMonth; } }
        public int DateYear { get { return dateYear; } }
        public int[,] Regions { get { return regions; } }
        /// <summary>
        /// Map size in tiles.
        /// </summary>
        public int Width { get { return regions.GetLength(0); } }
        public int Height { get { return regions.GetLength(1); } }

        public void SetHoverDraw(bool value)
        {
            throw new NotImplementedException();
        }

        public void SetHoverDrawTerritory(bool value)
        {
            throw new NotImplementedException();
        }

        public void AutosaveGame(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        public void TimeAdvance()
        {
            throw new NotImplementedException();
        }

        public void ShowResearchLlamaButton(bool value)
        {
            throw new NotImplementedException();
        }

        public void GiveGoodie(int territoryIndex)
        {
            throw new NotImplementedException();
        }

        public void GotoLlamaMode()
        {
            throw new NotImplementedException();
        }

        public void SetDormant(bool value)
        {
            throw new NotImplementedException();
        }

        public void SetModName(string modName)
        {
            throw new NotImplementedException();
        }
    }
}
