using System;

namespace TalnoNo
{
    /// <summary>
    /// Players and their controls (adding or removing joystick players, the button mapping in
    /// OptionsData). Written by the title-screen jobs issue.
    /// </summary>
    class ControlSetup : Screen
    {
        public ControlSetup()
        {
            throw new NotImplementedException();
        }
    }
}
