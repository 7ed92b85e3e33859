namespace SyrovioFrontend
{
    /// <summary>
    /// Raised by the frontend screens (screen finished, go back, start game...); the sender is the
    /// screen.
    /// </summary>
    public delegate void ScreenEventDelegate(object sender);
}
