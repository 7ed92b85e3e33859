using Microsoft.Xna.Framework;
using System;


namespace Shared.Input
{
    /// <summary>
    /// Carries one mouse snapshot with the modifier keys held at that moment.
    /// </summary>
    public class MouseEventArgs : EventArgs
    {
        /// <summary>
        /// Current position of mouse
        /// </summary>
        public Vector2 pos;

        /// <summary>
        /// Previous position of mouse
        /// </summary>
        public Point PreviousPos = new Point(0,0);

        /// <summary>
        /// Current x position of mouse
        /// </summary>
        public int X = 0;

        /// <summary>
        /// Current y position of mouse
        /// </summary>
        public int Y = 0;

        /// <summary>
        /// Is left button pressed?
        /// </summary>
        public bool leftButton = false;

        /// <summary>
        /// Is right button pressed?
        /// </summary>
        public bool rightButton = false;

        /// <summary>
        /// Is middle/wheel button pressed?
        /// </summary>
        public bool middleButton = false;

        /// <summary>
        /// True if control key pressed
        /// </summary>
        public bool controlPressed = false;

        /// <summary>
        /// True if 'alt' key pressed
        /// </summary>
        public bool altPressed = false;

        /// <summary>
        /// True if shift key pressed
        /// </summary>
        public bool shiftPressed = false;

        public MouseEventArgs()
            : base()
        {
        }

        /// <summary>
        /// When adding a field, add it here too, or a reused event will report stale state.
        /// </summary>
        public void Reset()
        {
            // Every field goes back to its declared default, so a reset instance looks like a
            // freshly constructed one. A reused instance must be reset before refilling, or
            // earlier button and modifier flags carry over.
            PreviousPos = new Point(0, 0);
            X = 0;
            Y = 0;
            // pos is kept apart from X and Y. Both must be cleared, because nothing here keeps
            // them in step.
            pos = Vector2.Zero;
            leftButton = false;
            rightButton = false;
            middleButton = false;
            controlPressed = false;
            altPressed = false;
            shiftPressed = false;
        }
    }
}
