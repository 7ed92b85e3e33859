using System;

namespace Shared.GUI2D
{
	/// <summary>
	/// Event payload carrying how a message box was closed.
	/// </summary>
	public class MessageBoxExitArgs : EventArgs
	{
		// The exit message
		public MessageBoxExitMessage exitMessage;		
	}
}
