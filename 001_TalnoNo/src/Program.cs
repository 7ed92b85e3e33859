/*
 * Starts the game: builds the ScreenManager from the command-line arguments, shows the LoadScreen,
 * then updates each frame and runs Steam callbacks until the window closes.
 */
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("TalnoNo.Tests")]

namespace TalnoNo
{
    static class Program
    {
        [System.STAThread]
        static void Main(string[] args)
        {
            ScreenManager screenManager = new ScreenManager(args);
            screenManager.AddScreen(new LoadScreen());
            while (screenManager.App.IsOpened())
            {
                screenManager.Update(screenManager.App.GetFrameTime());
                Steam.RunCallbacks();
            }
        }
    }
}
