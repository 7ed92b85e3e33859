using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// One-field text entry: takes the characters typed this frame, Backspace deletes, and
    /// (when allowed) Enter starts a new line. Drawn from its top-left position with a blinking
    /// caret.
    /// </summary>
    public class TextBox
    {
        private string finalString = string.Empty;
        private Vector2 position;
        private Assets.Fonts font;
        private float fontSize;
        private float caretTimer;

        public bool onlyNumbers = false;
        public bool allowCarriageReturn = false;
        public bool allowQuestionmark = false;
        public bool allowQuote = false;
        /// <summary>
        /// Most characters the box takes.
        /// </summary>
        public int maxLength = 256;
        /// <summary>
        /// Width in pixels the text wraps at when drawn; 0 = no wrapping.
        /// </summary>
        public int maxWidth = 0;

        public TextBox(Vector2 pos, Assets.Fonts font, float size)
        {
            this.position = pos;
            this.font = font;
            this.fontSize = size;
        }

        public string FinalString
        {
            get { return finalString; }
        }

        public Vector2 Position
        {
            get { return position; }
        }

        public void SetFinalString(string text)
        {
            finalString = text == null ? string.Empty : text;
        }

        bool IsAllowed(char ch)
        {
            if (char.IsControl(ch))
                return false;
            if (onlyNumbers)
                return ch >= '0' && ch <= '9';
            if (ch == '?' && !allowQuestionmark)
                return false;
            if ((ch == '"' || ch == '\'') && !allowQuote)
                return false;
            return true;
        }

        public void Update(float elapsedTime, InputManager inputManager)
        {
            caretTimer += elapsedTime;

            string typed = inputManager.TextEntered;
            for (int i = 0; i < typed.Length; i++)
            {
                char ch = typed[i];
                if (!IsAllowed(ch))
                    continue;
                if (finalString.Length >= maxLength)
                    break;
                finalString += ch;
                caretTimer = 0;
            }

            if (inputManager.PressBackspace && finalString.Length > 0)
            {
                finalString = finalString.Substring(0, finalString.Length - 1);
                caretTimer = 0;
            }

            if (allowCarriageReturn && inputManager.PressEnter && finalString.Length < maxLength)
            {
                finalString += "\n";
                caretTimer = 0;
            }
        }

        public void Draw(float elapsedTime, Vector2 offset, float transition)
        {
            string text = finalString;
            // The caret shows for half of each second, and steadily while typing.
            if ((int)(caretTimer * 2) % 2 == 0)
                text += "_";
            if (maxWidth > 0)
                text = Assets.screenManager.drawmanager.StringWrap(text, maxWidth, font, fontSize);

            Assets.screenManager.drawmanager.DrawString(font, text, position + offset,
                Helpers.fadeColor(Color.Black, transition), 0, TextAlign.leftTop, fontSize);
        }
    }
}
