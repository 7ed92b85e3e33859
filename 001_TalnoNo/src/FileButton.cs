using System;

namespace TalnoNo
{
    /// <summary>
    /// One row of the file manager: a menu button that carries the save file it stands for.
    /// </summary>
    public class FileButton : MenuButton
    {
        public string fullpath;
        public string date;
        public string time;
        /// <summary>
        /// Campaign progress as shown in its column.
        /// </summary>
        public string completionAmount;
        public DateTime datetime;

        public FileButton(int centerX, int centerY, int Width, int Height, EventHandler<EventArgs> clickEvent)
            : base(centerX, centerY, Width, Height, clickEvent)
        {
        }
    }
}
