using Microsoft.Xna.Framework.Input;
using System;


namespace Shared.Input
{
    /// <summary>
    /// Pairs a single key with the modifier state present when it was read.
    /// </summary>
    public class KeyEventArgs : EventArgs
    {
        /// <summary>
        /// Key that's pressed, etc.
        /// 
        /// If Keys.None, then no standard keyboard key is 
        /// pressed (modifiers may still be set)
        /// </summary>
        public Keys key;

        /// <summary>
        /// True if control key pressed
        /// </summary>
        public bool controlPressed = false;

        /// <summary>
        /// True if alt key pressed
        /// </summary>
        public bool altPressed = false;

        /// <summary>
        /// True if shift key pressed
        /// </summary>
        public bool shiftPressed = false;

        public KeyEventArgs()
            : base()
        {
        }

        /// <summary>
        /// Returns the instance to its constructed state so it can be reused for the next key
        /// event.
        /// </summary>
        public void Reset()
        {
            // Keys.None means no standard key is pressed. Modifier flags are cleared separately
            // just below.
            key = Keys.None;
            controlPressed = false;
            altPressed = false;
            shiftPressed = false;
        }
    }
}
