using System;

namespace TalnoNo
{
    /// <summary>
    /// Infantry squad: soldiers (Infantry) that walk a path and shoot zombies. Declared for the
    /// folder to build; the squad's play is written by the missions issue.
    /// </summary>
    class InfantryMode : ControlMode
    {
        public InfantryMode()
            : base()
        {
            name = Resources.infantryName;
        }
    }
}
