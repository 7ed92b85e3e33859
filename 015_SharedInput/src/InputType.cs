namespace Shared.Input
{
    /// <summary>
    /// The device a player uses. GamePadOne..GamePadFour equal the PlayerIndex values (the code casts
    /// between the two); 0..5 are the real inputs. The other names are the spellings the callers use.
    /// </summary>
    public enum InputType
    {
        INVALID = -1,
        GamePadOne = 0,
        GamePadTwo = 1,
        GamePadThree = 2,
        GamePadFour = 3,
        Keyboard = 4,
        Mouse = 5,
        Touch = 6,

        PlayerOne = GamePadOne,
        KEYBOARD = Keyboard,
        KeyBoard = Keyboard,
        KeyboardMouse = Keyboard,
        MouseKeyBoardPlayer2 = Keyboard,
        RECORDED_KEYBOARD = Keyboard,
        MOUSE = Mouse,
        WebPlayer = Mouse,
        TOUCH = Touch,
        TouchScreen = Touch,
    }
}
