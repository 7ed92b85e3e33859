using System;

using Microsoft.Xna.Framework;

namespace Shared.GUI2D {
    /// <summary>
    /// This class will be given to the message box OnExit event to make the screen
    /// which invoked the message box be aware of what the user did
    /// </summary>
    public class MessageBoxExitArgs : EventArgs {
        /// <summary>
        /// The exit message is set only in the constructor and is read-only afterwards.
        /// </summary>
        MessageBoxExitMessage exitMessage;

        /// <summary>
        /// Initializes a new instance of the MessageBoxExitArgs class.
        /// </summary>
        public MessageBoxExitArgs(MessageBoxExitMessage msg) {
            // The screen that opened the message box reads this value to learn which choice closed
            // it.
            this.exitMessage = msg;
        }

        /// <summary>
        /// Gets the Exit Message
        /// </summary>
        public MessageBoxExitMessage ExitMessage {
            get {
                return this.exitMessage;
            }
        }
    }
}
