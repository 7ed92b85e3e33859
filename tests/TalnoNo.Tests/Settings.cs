using System;
using System.IO;
using System.Net;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalnoNo.Tests
{
    /// <summary>
    /// Each test gets an empty settings folder (through XDG_CONFIG_HOME, which Mono reads for
    /// ApplicationData) and runs in the folder the game's content/ is copied to.
    /// </summary>
    public abstract class Settings
    {
        static Settings()
        {
            // The studio's hosts are reached only through the server stand-in (OnlineTests): nothing listens here.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 1);
            NewSettingsFolder();
            Environment.CurrentDirectory = Path.GetDirectoryName(typeof(ScreenManager).Assembly.Location);
        }

        protected static string NewSettingsFolder()
        {
            string home = Path.Combine(Path.GetTempPath(), "talnono-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            return StorageManager.GetSettingsDirectory();
        }
    }
}
