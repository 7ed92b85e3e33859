using Shared;
using Shared.Input;

namespace Shared.GUI2D {
    /// <summary>
    /// This is the contract the screen uses to drive each control through loading, activation,
    /// focus, updating and rendering.
    /// </summary>
    public interface IControl {
        // Gets or sets that the control is enabled. Only if the control is enabled
        // does the control render output
        bool Enabled { get; set; }
        // Visible (gets or sets that the control is visible. IF the control is not visible, some functionality can still be enabled
        bool Visible { get; set; }
        // Gets if the control is active (after been activated by the screen)
        bool Active { get; }

        // Gets if the control is focused (after been enabled by the screen).
        bool Focus { get; }

        // TRUE if the screen can move the focus to this control with the gamepad
        bool IterateOverItWithTheGamePad { get; }

        // TRUE if the controller absorbes al gamepad's input not passing it to de screen
        bool IsAbsorbingGamePadInputs { get; }

        // Gets or sets the screen. Don't use the setter, it may cause unexpected results
        Screen Screen { get; set; }

        // Represents the type of input the user can make
        InputType InputType { get; set; }
        /// <summary>
        /// Loads the needed resources, like GUI textures
        /// </summary>
        void LoadResources();
        /// <summary>
        /// Controls may do some stuff while activated
        /// </summary>
        void Activate(InputType inputType);
        /// <summary>
        /// Controls may do some stuff while deactivated
        /// </summary>
        void Deactivate();
        /// <summary>
        /// Draws the control. This method is called by the screen. Controls are drawn AFTER the drawing
        /// task of the screen is called (after the draw method of the screen)
        /// </summary>
        void Render(float elapsedInSecs);
        /// <summary>
        /// Gets called prior to the Draw functions when the Screen is active or the control is visible 
        /// (depending on the control), it's used to update the controls logics. This method is called
        /// by the screen. FIrst, the screen's update method is called, then, controls
        /// </summary>
        void Update(float elapsedInSecs);
        /// <summary>
        /// Called when the control gains the focus.
        /// </summary>
        void GainFocus();
        /// <summary>
        /// Called when the control loses the focus.
        /// </summary>
        void LoseFocus();
        /// <summary>
        /// Register callbacks
        /// </summary>
        void RegisterCallbacks();
        /// <summary>
        /// UnRegisters callbacks
        /// </summary>
        void UnregisterCallbacks();
        /// <summary>
        /// Methods to register and superponse the events - different to callbacks! - from the screen
        /// in this case, the control has priority over the screen.
        /// </summary>
        void OnMouseUpdateEvent(object sender, MouseEventArgs args);
        /// <summary>
        /// These handlers receive the screen's mouse events before the screen handles them itself,
        /// so a control can take over the input.
        /// </summary>
        void OnLeftMouseButtonPressedEvent(object sender, MouseEventArgs args);
        void OnLeftMouseButtonReleasedEvent(object sender, MouseEventArgs args);
        void OnRightMouseButtonPressedEvent(object sender, MouseEventArgs args);
        void OnRightMouseButtonReleasedEvent(object sender, MouseEventArgs args);
        void OnMiddleMouseButtonPressedEvent(object sender, MouseEventArgs args);
        void OnMiddleMouseButtonReleasedEvent(object sender, MouseEventArgs args);
    }
}
