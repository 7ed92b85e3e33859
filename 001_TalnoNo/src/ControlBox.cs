using System;

namespace TalnoNo
{
    /// <summary>
    /// The mission's bottom control bar: holds the squads' mode buttons, knows which mode each
    /// player has selected and which tiles the placed units cover. Written by the missions issue.
    /// </summary>
    public class ControlBox
    {
        private CityScape ownerCity;
        private float barTransition;

        public ControlBox(CityScape city)
        {
            ownerCity = city;
        }

        public CityScape OwnerCity { get { return ownerCity; } }
        public float BarTransition { get { return barTransition; } }

        public void DeselectAll(int playerIndex)
        {
            throw new NotImplementedException();
        }

        public bool isModeActive(ControlMode mode)
        {
            throw new NotImplementedException();
        }

        public int buttonStartX()
        {
            throw new NotImplementedException();
        }

        public bool[,] GetOccupiedTiles(Point[] extraTiles)
        {
            throw new NotImplementedException();
        }

        public void DrawLines()
        {
            throw new NotImplementedException();
        }

        public void Draw3D(CityScape.CityScapeState cityState)
        {
            throw new NotImplementedException();
        }
    }
}
