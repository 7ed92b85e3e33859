namespace Shared.GUI2D {
    /// <summary>
    /// Storing all controls used in the game, this delegate can be subscribed to events (like MouseMove...)
    /// to give focus to the GUIControl under the mouse.
    /// </summary>
    public delegate void FocusManagementDelegate();
}
