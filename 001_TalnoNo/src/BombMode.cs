using System;

namespace TalnoNo
{
    /// <summary>
    /// Artillery squad (base of SuperBombMode): a cannon placed on a building that fires
    /// barrages. The bomb cap is kept here; the squad's play is written by the missions issue.
    /// </summary>
    class BombMode : ControlMode
    {
        private int maxBombs;
        /// <summary>
        /// Building the cannon is placed on; -1 = none yet.
        /// </summary>
        protected int bldIndex = -1;

        public BombMode()
            : base()
        {
            name = Resources.bombName;
        }

        public int MaxBombs { get { return maxBombs; } }

        public void SetMaxBombs(int amount)
        {
            maxBombs = amount;
        }

        protected void ForceStats(float reloadTime, float spread, int barrageLevel)
        {
            throw new NotImplementedException();
        }

        protected void SetHovertip(string title, string subtitle, string description)
        {
            throw new NotImplementedException();
        }
    }
}
