using Microsoft.Xna.Framework.Input;

namespace Shared.GUI2D
{
    public partial class TextBox
    {
        /// <summary>
        /// The character a key (Windows virtual-key code, as Keys holds it) types on a US layout,
        /// Shift read from the keyboard; '\0' for keys that type nothing. Managed, so it works
        /// where user32's ToAscii is not there.
        /// </summary>
        static char getAsciiCharacter(int virtualKey, int scanCode)
        {
            KeyboardState state = Keyboard.GetState();
            bool shift = state.IsKeyDown(Keys.LeftShift) || state.IsKeyDown(Keys.RightShift);
            if (virtualKey >= (int)Keys.A && virtualKey <= (int)Keys.Z)
                return (char)((shift ? 'A' : 'a') + virtualKey - (int)Keys.A);
            if (virtualKey >= (int)Keys.D0 && virtualKey <= (int)Keys.D9)
                return shift ? ")!@#$%^&*("[virtualKey - (int)Keys.D0] : (char)('0' + virtualKey - (int)Keys.D0);
            if (virtualKey >= (int)Keys.NumPad0 && virtualKey <= (int)Keys.NumPad9)
                return (char)('0' + virtualKey - (int)Keys.NumPad0);
            switch ((Keys)virtualKey)
            {
                case Keys.Space: return ' ';
                case Keys.Enter: return '\n';
                case Keys.OemPeriod: return shift ? '>' : '.';
                case Keys.OemComma: return shift ? '<' : ',';
                case Keys.OemMinus: return shift ? '_' : '-';
                default: return '\0';
            }
        }
    }
}
