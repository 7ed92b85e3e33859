// Stand-in for SFML.Net 1.6 SFML.Window event arguments (key, text, mouse, wheel, joystick).
using System;

namespace SFML.Window
{
    public class KeyEventArgs : EventArgs
    {
        public KeyCode Code;
        public bool Alt, Control, Shift;
        public KeyEventArgs(KeyCode code, bool alt, bool control, bool shift) { Code = code; Alt = alt; Control = control; Shift = shift; }    }

    public class TextEventArgs : EventArgs
    {
        public string Unicode;
        public TextEventArgs(string unicode) { Unicode = unicode; }
    }

    public class MouseButtonEventArgs : EventArgs
    {
        public MouseButton Button;
        public int X, Y;
        public MouseButtonEventArgs(MouseButton button, int x, int y) { Button = button; X = x; Y = y; }
    }

    public class MouseMoveEventArgs : EventArgs
    {
        public int X, Y;
        public MouseMoveEventArgs(int x, int y) { X = x; Y = y; }
    }

    public class MouseWheelEventArgs : EventArgs
    {
        public int Delta;
        public MouseWheelEventArgs(int delta) { Delta = delta; }
    }

    public class JoyButtonEventArgs : EventArgs
    {
        public uint JoystickId, Button;
        public JoyButtonEventArgs(uint joystickId, uint button) { JoystickId = joystickId; Button = button; }
    }

    public class JoyMoveEventArgs : EventArgs
    {
        public uint JoystickId;
        public JoyAxis Axis;
        public float Position;
        public JoyMoveEventArgs(uint joystickId, JoyAxis axis, float position) { JoystickId = joystickId; Axis = axis; Position = position; }
    }
}
