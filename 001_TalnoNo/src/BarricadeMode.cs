using System;

namespace TalnoNo
{
    /// <summary>
    /// Barricade squad: barricades that divert foot traffic. Declared for the folder to build; the
    /// squad's play is written by the missions issue.
    /// </summary>
    class BarricadeMode : ControlMode
    {
        private int maxBarricade;

        public void AddMaxBarricade(int amount)
        {
            maxBarricade += amount;
        }

        public BarricadeMode()
            : base()
        {
            name = Resources.barricadeName;
        }
    }
}
