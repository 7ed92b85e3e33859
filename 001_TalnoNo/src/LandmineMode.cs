using System;

namespace TalnoNo
{
    /// <summary>
    /// Landmine squad: mines laid on tiles. Declared for the folder to build; the squad's play is
    /// written by the missions issue.
    /// </summary>
    class LandmineMode : ControlMode
    {
        private int maxMines;

        public void AddMaxMines(int amount)
        {
            maxMines += amount;
        }

        public LandmineMode()
            : base()
        {
            name = Resources.landmine;
        }
    }
}
