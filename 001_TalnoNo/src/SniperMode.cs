using System;

namespace TalnoNo
{
    /// <summary>
    /// Sniper squad: snipers (SniperCharacter) on rooftops. Declared for the folder to build; the
    /// squad's play is written by the missions issue.
    /// </summary>
    class SniperMode : ControlMode
    {
        public SniperMode()
            : base()
        {
            name = Resources.sniperName;
        }
    }
}
