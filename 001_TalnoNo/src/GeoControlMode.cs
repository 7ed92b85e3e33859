using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Base of the campaign map's phases (supplies, research, mercs, zeppelins, outbreaks,
    /// cards, llamas, scoring): each opens with a fanfare title and then gives orders
    /// (StartOrders), and may darken the territories it does not concern. Written by the campaign
    /// issue.
    /// </summary>
    public class GeoControlMode : ControlMode
    {
        /// <summary>
        /// Size of the fanfare title.
        /// </summary>
        protected float fanfareFontSize = 3f;

        public GeoControlMode()
            : base()
        {
        }

        /// <summary>
        /// Called when the fanfare is over and the phase takes orders.
        /// </summary>
        public virtual void StartOrders()
        {
        }

        protected void UpdateFanfare(float elapsedTime, InputManager inputManager)
        {
            throw new NotImplementedException();
        }

        protected void DrawFanfare(string title, string subtitle, Color color)
        {
            throw new NotImplementedException();
        }

        protected void GenerateDarkTiles_Friendly(GeoScape geoscape)
        {
            throw new NotImplementedException();
        }

        protected void DrawDarkenedTiles()
        {
            throw new NotImplementedException();
        }

        public void ClearDarkTiles()
        {
            throw new NotImplementedException();
        }
    }
}
