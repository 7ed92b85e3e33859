// Stand-in for the in-house XNA port: Mouse and MouseState. Game.Run feeds the window's mouse events in here.
namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState
    {
        Released = 0,
        Pressed = 1,
    }

    /// <summary>
    /// Unlike XNA's MouseState, this has no XButton1 or XButton2, and the constructor takes six
    /// values instead of eight.
    /// </summary>
    public struct MouseState
    {
        public MouseState(int x, int y, int scrollWheel, ButtonState leftButton, ButtonState middleButton, ButtonState rightButton)
            : this()
        {
            X = x; Y = y; ScrollWheelValue = scrollWheel;
            LeftButton = leftButton; MiddleButton = middleButton; RightButton = rightButton;
        }

        public int X { get; private set; }
        public int Y { get; private set; }
        public int ScrollWheelValue { get; private set; }
        public ButtonState LeftButton { get; private set; }
        public ButtonState MiddleButton { get; private set; }
        public ButtonState RightButton { get; private set; }
    }

    public static class Mouse
    {
        static MouseState state;

        public static MouseState GetState() { return state; }

        internal static void Set(MouseState newState) { state = newState; }
    }
}
