using Shared;
using Shared.Input;

namespace Shared.GUI2D {
    /// <summary>
    /// This class contains static methods to help controls to interpret more usable 
    /// xbox controller inputs.
    /// </summary>
    public class XboxControllerHelper {
        public XboxControllerHelper() { }
        /// <summary>
        /// Checks if the user has pressed the Y axis from the xbox controller so that - "up" has been 
        /// lasting for timePressingGamePadButtonToRepeat seconds so that a new goUpOrDown pulsation 
        /// is produced. In the example: timePressingGamePadButtonToRepeat -> time enough to repeat a "go up/down" movement
        /// </summary>
        /// <param name="args">The data provided by the xbox controller</param>
        /// <param name="timePressingGamePadButtonToRepeat">A time variable to indicate when the user has been pressing the
        /// xbox button for a time enough to resume it (useful to create pulses and not continous "go up"/"go down" signals</param>
        /// <param name="goUpOrDown">0 -> the user hasn't pressed the button or it is not expired,-1 -> go up, 1 -> go down</param>
        /// <param name="timePressingGamePadButton">Varibale of the accumulated pressing time</param>
        public static void CheckGamePadUpAndDown(GamePadEventArgs args, float timePressingGamePadButtonToRepeat, out int goUpOrDown, ref float timePressingGamePadButton) {
            goUpOrDown = 0;
            // The stick must pass 0.75 to count as a press. The D-pad and the stick share one
            // press, and up wins if both are held.
            if (args.DPadUp || args.leftThumbStick.Y > 0.75f) {                 
                // A step is produced only when the accumulator is zero. That happens on the first
                // frame of a press and again after each repeat reset.
                if (timePressingGamePadButton == 0) {
                    goUpOrDown = -1;
                }
                // Switching directly from up to down keeps the accumulated time, so the new
                // direction waits for the repeat instead of stepping at once.
                timePressingGamePadButton += args.timeElapsed;
            } 
            else if (args.DPadDown || args.leftThumbStick.Y < -0.75f) {
                if (timePressingGamePadButton == 0) {
                    goUpOrDown = +1;
                }
                timePressingGamePadButton += args.timeElapsed;
            }
            else {
                // Releasing both directions resets the accumulator, so the next press steps
                // immediately.
                timePressingGamePadButton = 0;
            }
            // Once the held time passes the repeat interval, the reset makes the next frame emit
            // another step. For example, with a 0.3 s interval at 0.1 s frames, steps come on
            // frames 1 and 5.
            if (timePressingGamePadButton > timePressingGamePadButtonToRepeat) {
                timePressingGamePadButton = 0;
            }
        }
        /// <summary>
        /// Checks if the user has pressed the X axis from the xbox controller so that - "left" has been 
        /// lasting for timePressingGamePadButtonToRepeat seconds so that a new goLeftOrRight pulsation 
        /// is produced. In the example: timePressingGamePadButtonToRepeat -> time enough to repeat a "go left/right" movement
        /// </summary>
        /// <param name="args">The data provided by the xbox controller</param>
        /// <param name="timePressingGamePadButtonToRepeat">A time variable to indicate when the user has been pressing the
        /// xbox button for a time enough to resume it (useful to create pulses and not continous "go left"/"go right" signals</param>
        /// <param name="goLeftOrRight">0 -> the user hasn't pressed the button or it is not expired,-1 -> go left, 1 -> go right</param>
        /// <param name="timePressingGamePadButton">Varibale of the accumulated pressing time</param>
        public static void CheckGamePadLeftAndRight(GamePadEventArgs args, float timePressingGamePadButtonToRepeat, out int goLeftOrRight, ref float timePressingGamePadButton) {
            goLeftOrRight = 0;
            // This works the same way as the vertical helper; right takes priority over left when
            // both are held.
            if (args.DPadRight || args.leftThumbStick.X > 0.75f) {                
                if (timePressingGamePadButton == 0) {
                    goLeftOrRight = +1;
                }
                timePressingGamePadButton += args.timeElapsed;
            } 
            else if (args.DPadLeft || args.leftThumbStick.X  < -0.75f) {
                if (timePressingGamePadButton == 0) {
                    goLeftOrRight = -1;
                }
                timePressingGamePadButton += args.timeElapsed;
            }
            else {
                timePressingGamePadButton = 0;
            }
            // The timing is measured in the same units as args.timeElapsed, and the interval must
            // use those units too.
            if (timePressingGamePadButton > timePressingGamePadButtonToRepeat) {
                timePressingGamePadButton = 0;
            }
        }
    }
}
