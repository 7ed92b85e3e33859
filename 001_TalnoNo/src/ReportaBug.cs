/*
 * Shows a modal paper window where the player types a free-form message and mails it as feedback.
 * The constructor lays out a text box and two buttons around the screen center, and UpdateInput
 * feeds input to them until the send button switches the screen into the sending state. While
 * sending, input is ignored and a spinner with a countdown is drawn over the window. Either the
 * asynchronous mail callback or the timeout in UpdateInput then ends the sending state: on success
 * the screen closes and a thank-you popup appears. Send failures go through ShowErrorMessage,
 * which shows a popup and resets the state to idle.
 */
using System;
using System.ComponentModel;
using SFML.Graphics;
using SFML.Window;
using System.Net.Mail;

namespace TalnoNo
{
	/// <summary>
	/// A "Report a Bug" screen
	/// </summary>
	class ReportaBug : Screen
	{
		private const int WINDOWWIDTH = 950;
		private const int WINDOWHEIGHT = 600;
		private const int BUTTONHEIGHT = 50;
		private const int MARGIN = 40;
		private const int HEADERHEIGHT = 80;
		/// <summary>
		/// How long the sending state may last before UpdateInput gives up; timeoutTimer counts
		/// down from this value and is reset on every send.
		/// </summary>
		private const int TIMEOUTSECONDS = 30;
		private float timeoutTimer = TIMEOUTSECONDS;

		private MenuButton[] menuButtons;
		private TextBox textBox;
		/// <summary>
		/// The white backing rectangle is 28 pixels wider than the 842-pixel wrap width given to
		/// the text box. Both are centered, so the text gets a 14-pixel inner margin on each side.
		/// </summary>
		private int whiteBoxWidth = 870;

		/// <summary>
		/// Progress of the send message transition animation (0-1)
		/// </summary>
		private float sendTransition;

		/// <summary>
		/// Starts as orders, the first enum member, which is the idle state that accepts input.
		/// </summary>
		private ReportaBugState reportaBugState;

		/// <summary>State of the menu</summary>
		private enum ReportaBugState { orders, sending, doneSending }

		/// <summary>
		/// Constructor
		/// </summary>
		public ReportaBug()
		{
			int menuItemsWidth = 842;
			// The text starts below the header and is centered for the wrap width. For example, a
			// screen center of (640,360) gives (640-421, 360-300+80) = (219,140).
			Vector2 textPosition = new Vector2((Helpers.GetScreenCenter().X - menuItemsWidth / 2), Helpers.GetScreenCenter().Y - WINDOWHEIGHT / 2 + HEADERHEIGHT);
			textBox = new TextBox(textPosition, Assets.Fonts.accid036, 1.2f);
			textBox.allowCarriageReturn = true;
			textBox.maxWidth = menuItemsWidth;
			textBox.allowQuestionmark = true;
			textBox.allowQuote = true;

			// Menu buttons
			Vector2 lowerLeft = Helpers.GetScreenCenter() + new Vector2(-WINDOWWIDTH / 2, WINDOWHEIGHT / 2 + 30);
			
			int cancelButtonWidth = 180;
			// lowerLeft is 30 pixels below the window's bottom edge, so the Y here works out to 35
			// above that edge. X is offset by half the width, so the button is placed by its
			// center, MARGIN in from the left edge.
			MenuButton backbutton = new MenuButton((int)lowerLeft.X + MARGIN + cancelButtonWidth / 2, (int)lowerLeft.Y - MARGIN - 25,
				cancelButtonWidth, BUTTONHEIGHT, new EventHandler<EventArgs>(OnClickExit));
			backbutton.name = "CANCEL";
			
			int sendWidth = 380;
			// Mirrors the cancel button: its center is MARGIN plus half its width in from the
			// right edge.
			MenuButton sendbutton = new MenuButton((int)lowerLeft.X + WINDOWWIDTH - MARGIN - sendWidth / 2, (int)lowerLeft.Y - MARGIN - 25,
				sendWidth, BUTTONHEIGHT, new EventHandler<EventArgs>(OnClickSubmit));
			sendbutton.name = "SEND MESSAGE";
			sendbutton.SetTooltip(new string[] { "Send message to", "blendogames.example" });

			menuButtons = new MenuButton[] { backbutton, sendbutton };

			// Sound
			Assets.screenManager.audiomanager.PlaySound("whoosh");
		}

		/// <summary>
		/// When the user clicks the back button
		/// </summary>
		private void OnClickExit(object sender, EventArgs e)
		{
			Assets.screenManager.audiomanager.PlaySound("whoosh");
			this.ExitScreen();
		}

		#region Send to developer

		/// <summary>
		/// Send a bug report
		/// </summary>
		private void OnClickSubmit(object sender, EventArgs e)
		{
			// A second click while a send is in flight is ignored, so at most one mail is
			// outstanding.
			if(reportaBugState == ReportaBugState.sending)
				return;

			// Don't send if no message is written
			if(textBox.FinalString.Length <= 0)
			{
				this.ScreenManager.audiomanager.PlaySound("clickerror");
				this.ScreenManager.AddScreen(new Popup("MISSING MESSAGE", "Type your message into the text box."));
				return;
			}

			// Don't load if no internet connection
			if(!Helpers.IsNetworkAvailable())
			{
				ShowErrorMessage("No network connection found.");
				return;
			}

			// Sound
			this.ScreenManager.audiomanager.PlaySound("timer");

			// Update state
			timeoutTimer = TIMEOUTSECONDS;
			// UpdateInput stops passing input to the buttons while sending, so they are deselected
			// here.
			for(int i = 0; i < menuButtons.Length; i++)
				menuButtons[i].Deselect();
			reportaBugState = ReportaBugState.sending;

			// Send.
			string subject = string.Format("[{0} feedback]", Resources.gameTitle);
			string message = textBox.FinalString;
			// The boolean only reports whether the send was started; the real outcome arrives
			// later in client_SendCompleted.
			if(Helpers.SendEmail(subject, message, client_SendCompleted))
			{
				// Assume success.
				// We'll check with the asynchronous event handler to see if it's all right.
			}
			else
			{
				// A null argument gives the generic message with no error detail.
				ShowErrorMessage(null);
			}
		}

		/// <summary>
		/// Call back. Lets us know of success or errors.
		/// </summary>
		void client_SendCompleted(object sender, AsyncCompletedEventArgs e)
		{
			// If the timeout in UpdateInput has already reset the state, a late completion is
			// dropped, so it neither closes the screen nor shows a second popup.
			if(reportaBugState != ReportaBugState.sending)
				return;

			if(e.Error == null)
			{
				// doneSending is neither idle nor sending, so the timeout countdown and this
				// callback stop acting while the screen exits.
				reportaBugState = ReportaBugState.doneSending;
				this.ExitScreen();

				this.ScreenManager.audiomanager.PlaySound("signature");
				this.ScreenManager.AddScreen(new Popup("MESSAGE SENT",
					"Thank you for your feedback. We look forward to reading your message.\n\n" +
					"Love,\nTeltavel Games"));
			}
			else
			{
				// The full exception text is appended to the popup, and the user can press send
				// again.
				this.ShowErrorMessage(e.Error.ToString());
				reportaBugState = ReportaBugState.orders;
			}
		}
		
		/// <summary>
		/// Error displays
		/// </summary>
		private void ShowErrorMessage(string assertMsg)
		{
			this.ScreenManager.audiomanager.PlaySound("clickerror");
			// When assertMsg is not null, it is appended in quotes under an Error heading.
			string message = "There was a problem sending your message. Please check your internet connection.";
			if(assertMsg != null)
				message += "\n\nError:\n\"" + assertMsg + "\"";
			this.ScreenManager.AddScreen(new Popup("CONNECTION ERROR", message));
			reportaBugState = ReportaBugState.orders;
		}

		#endregion

		#region Input

		public override void UpdateInput(float elapsedTime, InputManager inputManager)
		{
			// If sending, ignore input except timeout
			if(reportaBugState == ReportaBugState.sending)
			{
				// sendTransition advances here and drives the fade and the pop-in scale in
				// DrawSendMessage.
				sendTransition = Helpers.Transition(elapsedTime, sendTransition, 0.4f);
				timeoutTimer -= elapsedTime;
				// Once the countdown passes zero the state is reset, so a completion that arrives
				// afterwards is ignored by client_SendCompleted.
				if(timeoutTimer <= 0)
				{
					reportaBugState = ReportaBugState.orders;
					ShowErrorMessage(null);
				}
				// Returning here keeps the buttons and the text box from seeing any input while
				// sending.
				return;
			}

			for(int i = 0; i < menuButtons.Length; i++)
				menuButtons[i].UpdateInput(elapsedTime, inputManager);

			textBox.Update(elapsedTime, inputManager);
		}

		#endregion

		#region Drawing

		public override void Draw(float elapsedTime)
		{
			// The backdrop darkens toward alpha 192 as the screen's Transition rises from 0 to 1.
			Color fadeColor = Helpers.Lerp(new Color(0, 0, 0, 0), new Color(0, 0, 0, 192), Transition);
			ScreenManager.drawmanager.DrawFade(fadeColor);

			Vector2 upperLeft = Helpers.GetScreenCenter() + new Vector2(-WINDOWWIDTH / 2, -WINDOWHEIGHT / 2);
			Vector2 adjust = new Vector2();
			// adjust slides the window in horizontally. Its starting distance is from upperLeft to
			// the right edge of the video width, and its resting offset is 0.
			adjust.X = Helpers.PopLerp(Constants.optionsData.VideoWidth - upperLeft.X, -50, 0, Transition);
			// The paper uses the shifted corner only while transitioning, whereas the buttons and
			// the text box always receive adjust.
			if(Transition < 1)
				upperLeft += adjust;

			// Paper
			this.ScreenManager.drawmanager.DrawPaper(upperLeft.X, upperLeft.Y, WINDOWWIDTH, WINDOWHEIGHT, Constants.PAPERCOLOR);

			// Title
			this.ScreenManager.drawmanager.DrawString(Assets.Fonts.din027, "REPORT-A-BUG",
				new Vector2((upperLeft.X + WINDOWWIDTH / 2), (upperLeft.Y + 25)),
				new Color(0, 0, 0, 192), 0, TextAlign.CenterCenter, 0.75f);

			// Subtitle
			this.ScreenManager.drawmanager.DrawString(Assets.Fonts.share018, "Found a bug? Have a feature request? Let us know.",
				new Vector2((upperLeft.X + WINDOWWIDTH / 2), (upperLeft.Y + BUTTONHEIGHT)),
				new Color(0, 0, 0, 128), 0, TextAlign.CenterCenter, 0.6f);

			// Buttons
			for(int i = 0; i < menuButtons.Length; i++)
			{
				menuButtons[i].Draw(adjust, 1.0f);
				menuButtons[i].DrawTooltip();
			}

			// Text box
			Vector2 position = new Vector2(Helpers.GetScreenCenter().X - whiteBoxWidth / 2, Helpers.GetScreenCenter().Y - WINDOWHEIGHT / 2 + HEADERHEIGHT);
			position += adjust;
			// The box spans 80 to 535 pixels below the window top, ending 5 pixels above the
			// buttons' tops at 540.
			int heightsize = 455;
			// The black rectangle is 2 pixels larger and sits 1 pixel up and to the left of the
			// white one, so it shows as a 1-pixel border.
			this.ScreenManager.drawmanager.Draw(Sprites.blank,
				position + new Vector2(-1, -1),
				Color.Black,
				0, new Vector2(0, 0),
				new Vector2(whiteBoxWidth + 2, heightsize + 2));
			this.ScreenManager.drawmanager.Draw(Sprites.blank,
				position,
				Color.White,
				0, new Vector2(0, 0),
				new Vector2(whiteBoxWidth, heightsize));
			textBox.Draw(elapsedTime, adjust, 1.0f);

			// Drawn last so its fade covers the whole window while sending.
			DrawSendMessage(elapsedTime);
		}

		/// <summary>
		/// Draw wait spinner and timeout display
		/// </summary>
		private void DrawSendMessage(float elapsedTime)
		{
			if(reportaBugState != ReportaBugState.sending)
				return;

			this.ScreenManager.drawmanager.DrawFade(Helpers.fadeColor(new Color(0, 0, 0, 224), sendTransition));

			Vector2 drawPos = Helpers.GetScreenCenter();
			drawPos.Y += Helpers.Pulse(10, 2);
			float angle = Helpers.Pulse(0.05f, 4.0f);
			float scale = Helpers.PopLerp(0, 1.2f, 1, sendTransition);
			this.ScreenManager.drawmanager.Draw(Sprites.menu.nuevosCrest, drawPos, Color.White, angle, scale);

			drawPos = Helpers.GetScreenCenter() + new Vector2(0, 48);
			drawPos.Y += Helpers.Pulse(5, 2);
			angle = Helpers.Pulse(0.02f, 4.0f);
			scale = Helpers.PopLerp(0, 1.1f, 0.8f, sendTransition);
			this.ScreenManager.drawmanager.DrawString(Assets.Fonts.din027, "SENDING MESSAGE...",
				drawPos, Constants.UICOLOR, angle, TextAlign.CenterCenter, scale);

			// The remaining timeout is shown with one decimal, for example 12.3, near the top
			// right corner.
			string regGood = string.Format("{0:0.0}", timeoutTimer);
			this.ScreenManager.drawmanager.DrawString(Assets.Fonts.accid063, regGood,
				new Vector2(Constants.optionsData.VideoWidth - 110, 5),
				new Color(64, 72, 64), 0, TextAlign.leftTop, 2.1f);
		}

		#endregion

	}
}
