using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Shared.Utils;

namespace AlviTra.Tests
{
    /// <summary>
    /// Runs a game in the test process as Program.Main starts it: the program's folder as working
    /// folder and as application base (StorageContainer.TitleLocation; Mono), a new user's settings
    /// folder (XDG_CONFIG_HOME), the graphics settings loaded, and ParallelUtils' worker threads
    /// running (they start once per process and a game's end removes them).
    /// </summary>
    static class ProgramFolder
    {
        public static void Run(string configFolder, Action run)
        {
            string folder = Path.GetDirectoryName(typeof(ProgramFolder).Assembly.Location) + Path.DirectorySeparatorChar;
            AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy",
                BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppDomain.CurrentDomain);
            string runnerBase = setup.ApplicationBase, runnerDirectory = Directory.GetCurrentDirectory();
            string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            setup.ApplicationBase = folder;
            Directory.SetCurrentDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configFolder);
            StartWorkerThreads();
            try
            {
                Graphics.GraphicsSettings.LoadGraphicsSettings();
                run();
            }
            finally
            {
                StartWorkerThreads();
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
                setup.ApplicationBase = runnerBase;
                Directory.SetCurrentDirectory(runnerDirectory);
            }
        }

        // As background threads, so the runner can end while they are there.
        static void StartWorkerThreads()
        {
            FieldInfo field = typeof(ParallelUtils).GetField("workers", BindingFlags.Static | BindingFlags.NonPublic);
            if (((Thread[])field.GetValue(null))[0] != null)
                return;
            typeof(ParallelUtils).TypeInitializer.Invoke(null, null);
            foreach (Thread worker in (Thread[])field.GetValue(null))
                worker.IsBackground = true;
        }
    }
}
