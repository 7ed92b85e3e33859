using System;

namespace TalnoNo
{
    /// <summary>
    /// Dynamite squad: charges set on buildings. Declared for the folder to build; the squad's play
    /// is written by the missions issue.
    /// </summary>
    class DynamiteMode : ControlMode
    {
        private int maxDynamite;

        public void AddMaxDynamite(int amount)
        {
            maxDynamite += amount;
        }

        public DynamiteMode()
            : base()
        {
            name = Resources.dynamiteName;
        }
    }
}
