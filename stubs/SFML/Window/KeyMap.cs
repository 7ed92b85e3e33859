// Part of the SFML.Net 1.6 stand-in: maps OpenTK's keys to SFML 1.6 key codes, as SFML 1.6 maps X11 key symbols.
using TK = OpenTK.Input;

namespace SFML.Window
{
    internal static class KeyMap
    {
        public static KeyCode ToSfml(TK.Key key)
        {
            if (key >= TK.Key.A && key <= TK.Key.Z) return (KeyCode)('a' + (key - TK.Key.A));
            if (key >= TK.Key.Number0 && key <= TK.Key.Number9) return (KeyCode)('0' + (key - TK.Key.Number0));
            if (key >= TK.Key.Keypad0 && key <= TK.Key.Keypad9) return KeyCode.Numpad0 + (key - TK.Key.Keypad0);
            if (key >= TK.Key.F1 && key <= TK.Key.F15) return KeyCode.F1 + (key - TK.Key.F1);
            switch (key)
            {
                case TK.Key.Escape: return KeyCode.Escape;
                case TK.Key.ControlLeft: return KeyCode.LControl;
                case TK.Key.ShiftLeft: return KeyCode.LShift;
                case TK.Key.AltLeft: return KeyCode.LAlt;
                case TK.Key.WinLeft: return KeyCode.LSystem;
                case TK.Key.ControlRight: return KeyCode.RControl;
                case TK.Key.ShiftRight: return KeyCode.RShift;
                case TK.Key.AltRight: return KeyCode.RAlt;
                case TK.Key.WinRight: return KeyCode.RSystem;
                case TK.Key.Menu: return KeyCode.Menu;
                case TK.Key.BracketLeft: return KeyCode.LBracket;
                case TK.Key.BracketRight: return KeyCode.RBracket;
                case TK.Key.Semicolon: return KeyCode.SemiColon;
                case TK.Key.Comma: return KeyCode.Comma;
                case TK.Key.Period: return KeyCode.Period;
                case TK.Key.Quote: return KeyCode.Quote;
                case TK.Key.Slash: return KeyCode.Slash;
                case TK.Key.BackSlash: return KeyCode.BackSlash;
                case TK.Key.NonUSBackSlash: return KeyCode.BackSlash;
                case TK.Key.Tilde: return KeyCode.Tilde;
                case TK.Key.Plus: return KeyCode.Equal;
                case TK.Key.Minus: return KeyCode.Dash;
                case TK.Key.Space: return KeyCode.Space;
                case TK.Key.Enter: return KeyCode.Return;
                case TK.Key.KeypadEnter: return KeyCode.Return;
                case TK.Key.BackSpace: return KeyCode.Back;
                case TK.Key.Tab: return KeyCode.Tab;
                case TK.Key.PageUp: return KeyCode.PageUp;
                case TK.Key.PageDown: return KeyCode.PageDown;
                case TK.Key.End: return KeyCode.End;
                case TK.Key.Home: return KeyCode.Home;
                case TK.Key.Insert: return KeyCode.Insert;
                case TK.Key.Delete: return KeyCode.Delete;
                case TK.Key.KeypadAdd: return KeyCode.Add;
                case TK.Key.KeypadSubtract: return KeyCode.Subtract;
                case TK.Key.KeypadMultiply: return KeyCode.Multiply;
                case TK.Key.KeypadDivide: return KeyCode.Divide;
                case TK.Key.Left: return KeyCode.Left;
                case TK.Key.Right: return KeyCode.Right;
                case TK.Key.Up: return KeyCode.Up;
                case TK.Key.Down: return KeyCode.Down;
                case TK.Key.Pause: return KeyCode.Pause;
                default: return KeyCode.Count;
            }
        }

        /// <summary>The control character X11 gives as text for this key ('\0' for none).</summary>
        public static char ControlChar(TK.Key key)
        {
            switch (key)
            {
                case TK.Key.BackSpace: return '\b';
                case TK.Key.Tab: return '\t';
                case TK.Key.Enter:
                case TK.Key.KeypadEnter: return '\r';
                case TK.Key.Escape: return '\x1b';
                case TK.Key.Delete: return '\x7f';
                default: return '\0';
            }
        }
    }
}
