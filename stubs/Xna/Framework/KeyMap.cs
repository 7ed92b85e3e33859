// Stand-in for the in-house XNA port: maps the OpenTK window's keys to XNA Keys (Windows virtual-key values).
using Microsoft.Xna.Framework.Input;
using TK = OpenTK.Input.Key;

namespace Microsoft.Xna.Framework
{
    internal static class KeyMap
    {
        public static Keys ToXna(TK key)
        {
            if (key >= TK.A && key <= TK.Z) return Keys.A + (key - TK.A);
            if (key >= TK.Number0 && key <= TK.Number9) return Keys.D0 + (key - TK.Number0);
            if (key >= TK.Keypad0 && key <= TK.Keypad9) return Keys.NumPad0 + (key - TK.Keypad0);
            // Only F1 to F12 are mapped, so XNA's F13 to F24 never reach Keyboard.
            if (key >= TK.F1 && key <= TK.F12) return Keys.F1 + (key - TK.F1);
            switch (key)
            {
                case TK.BackSpace: return Keys.Back;
                case TK.Tab: return Keys.Tab;
                case TK.Enter: return Keys.Enter;
                case TK.KeypadEnter: return Keys.Enter;
                case TK.Pause: return Keys.Pause;
                case TK.CapsLock: return Keys.CapsLock;
                case TK.Escape: return Keys.Escape;
                case TK.Space: return Keys.Space;
                case TK.PageUp: return Keys.PageUp;
                case TK.PageDown: return Keys.PageDown;
                case TK.End: return Keys.End;
                case TK.Home: return Keys.Home;
                case TK.Left: return Keys.Left;
                case TK.Up: return Keys.Up;
                case TK.Right: return Keys.Right;
                case TK.Down: return Keys.Down;
                case TK.PrintScreen: return Keys.PrintScreen;
                case TK.Insert: return Keys.Insert;
                case TK.Delete: return Keys.Delete;
                case TK.WinLeft: return Keys.LeftWindows;
                case TK.WinRight: return Keys.RightWindows;
                case TK.Menu: return Keys.Apps;
                case TK.KeypadMultiply: return Keys.Multiply;
                case TK.KeypadAdd: return Keys.Add;
                case TK.KeypadSubtract: return Keys.Subtract;
                case TK.KeypadDecimal: return Keys.Decimal;
                case TK.KeypadDivide: return Keys.Divide;
                case TK.NumLock: return Keys.NumLock;
                case TK.ScrollLock: return Keys.Scroll;
                case TK.ShiftLeft: return Keys.LeftShift;
                case TK.ShiftRight: return Keys.RightShift;
                case TK.ControlLeft: return Keys.LeftControl;
                case TK.ControlRight: return Keys.RightControl;
                case TK.AltLeft: return Keys.LeftAlt;
                case TK.AltRight: return Keys.RightAlt;
                case TK.Semicolon: return Keys.OemSemicolon;
                case TK.Plus: return Keys.OemPlus;
                case TK.Comma: return Keys.OemComma;
                case TK.Minus: return Keys.OemMinus;
                case TK.Period: return Keys.OemPeriod;
                case TK.Slash: return Keys.OemQuestion;
                case TK.Tilde: return Keys.OemTilde;
                case TK.BracketLeft: return Keys.OemOpenBrackets;
                case TK.BackSlash: return Keys.OemPipe;
                case TK.BracketRight: return Keys.OemCloseBrackets;
                case TK.Quote: return Keys.OemQuotes;
                case TK.NonUSBackSlash: return Keys.OemBackslash;
                // Any other key gives Keys.None, which Game's handlers drop, so media, browser and
                // other keys that XNA reports are never seen.
                default: return Keys.None;
            }
        }
    }
}
