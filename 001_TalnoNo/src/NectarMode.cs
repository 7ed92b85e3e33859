using System;

namespace TalnoNo
{
    /// <summary>
    /// Zed bait squad: bait that draws zombies. Declared for the folder to build; the squad's play
    /// is written by the missions issue.
    /// </summary>
    class NectarMode : ControlMode
    {
        public NectarMode()
            : base()
        {
            name = Resources.nectarName;
        }
    }
}
