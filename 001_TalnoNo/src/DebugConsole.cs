/*
 * Collects numbered debug messages in a fixed buffer and draws them as an overlay when shown.
 * AddMessage appends until the buffer is full, and UpdateInput handles clearing and scrolling
 * while Ctrl is held. Draw renders a header plus one backed line per message, all shifted by the
 * scroll offset.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Developer object used by Screens and handed off to Assets to display debug messages.
    /// </summary>
    public class DebugConsole
    {
        private const int MAXMESSAGES = 256;

        string[] messages;
        int currentIndex;
        int offset;
        bool showMessages = false;

        /// <summary>
        /// Constructor. Initializes the array.
        /// </summary>
        public DebugConsole()
        {
            messages = new string[MAXMESSAGES];
        }

        public bool ShowMessages
        {
            get { return showMessages; }
        }

        public void SetShow(bool value)
        {
            showMessages = value;
        }

        /// <summary>
        /// Adds a debug message to the queue.
        /// </summary>
        /// <param name="text"></param>
        public void AddMessage(string text)
        {
            // When the buffer is full, new messages are dropped and the last slot is overwritten
            // with a limit notice, so message 256 itself is lost.
            if (currentIndex >= messages.Length)
            {
                messages[messages.Length - 1] = "*** Console message limit exceeded! ***";
                return;
            }
            // Numbering starts at 1, so the first message reads "1. text".
            messages[currentIndex] = (currentIndex + 1) + ". " + text;
            currentIndex++;
        }

        /// <summary>
        /// Updates and handles user input.
        /// </summary>
        /// <param name="inputManager"></param>
        public void UpdateInput(InputManager inputManager)
        {
            if (inputManager.HoldControl)
            {
                if (inputManager.PressC)
                {
                    // Clearing resets both the count and the array, so numbering restarts at 1.
                    currentIndex = 0;
                    messages = new string[MAXMESSAGES];
                }

                // The offset never goes above 0. Up moves it 150 toward 0, down makes it 150 more
                // negative with no lower bound, and Home resets it. From 0, two downs give -300
                // and one up then gives -150.
                if (inputManager.PressUp)
                    offset = Math.Min(offset + 150, 0);
                else if (inputManager.PressDown)
                    offset = Math.Min(offset - 150, 0);
                else if (inputManager.PressHome)
                    offset = 0;
            }
        }

        /// <summary>
        /// Draws the console objects.
        /// </summary>
        public void Draw()
        {
            if (currentIndex <= 0)
                return;
            if (!showMessages)
                return;

            // Header
            string debugMessage = "Debug console  press ctrl+c to clear messages   press ctrl+up/down to scroll";
            // The header is drawn twice, first in black one pixel right and down, then in red, for
            // a drop shadow.
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, debugMessage,
                new Vector2(21, 1 + offset), Color.Black, 0, TextAlign.leftTop, 0.6f);
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, debugMessage,
                new Vector2(20, 0 + offset), new Color(255, 100, 100), 0, TextAlign.leftTop, 0.6f);

            // Messages
            Vector2 messagePos = new Vector2(20, 20 + offset);
            for (int i = 0; i < currentIndex; i++)
            {
                // Each line gets a black backing rectangle as wide as its text and 24 pixels tall,
                // matching the row step below.
                float messageWidth = Assets.screenManager.drawmanager.GetStringWidth(messages[i], 
                    Assets.Fonts.share018, 0.6f);
                Assets.screenManager.drawmanager.Draw(Sprites.blank, messagePos,
                    Color.Black, 0, new Vector2(0, 0), new Vector2(messageWidth, 24));
                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.share018, messages[i],
                    messagePos, new Color(255, 100, 100), 0, TextAlign.leftTop, 0.6f);
                messagePos.Y += 24;
            }
        }
    }
}
