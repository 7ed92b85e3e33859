using System;

namespace TalnoNo
{
    /// <summary>
    /// The credits, from the title screen and at the end of a won campaign. Written by the
    /// title-screen jobs issue.
    /// </summary>
    class Credits : Screen
    {
        public Credits()
        {
            throw new NotImplementedException();
        }
    }
}
