/*
 * Reads and writes everything the game keeps under a per-user application-data folder. That means
 * the options file, one folder per profile holding its profile file and campaign saves, and one
 * folder per mod holding its manifest. Every path is rebuilt from GetSettingsDirectory, which
 * creates the folder on each call. Objects go through Save and Load with BinaryFormatter: Save
 * reports failures through Helpers.ErrorReport and returns false, while Load returns null for
 * missing or unreadable files and callers substitute defaults or give up. Lookups of the latest
 * profile or campaign pick the file with the newest last-write time. Mod manifests are plain text
 * and can also be fetched over HTTP.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;

namespace TalnoNo
{
    /// <summary>
    /// The settings folder: options, profiles with their campaign saves, and mods.
    /// Layout: options.dat; PROFILEDIR/&lt;profile&gt;/profile.dat and &lt;campaign&gt;SAVESUFFIX;
    /// MODDIR/&lt;mod&gt;/MODFILE.
    /// </summary>
    public static class StorageManager
    {
        public const string MODFILE = "manifest.txt";
        public const string SAVESUFFIX = ".sav";
        public const string PROFILEDIR = "profiles";
        public const string MODDIR = "mods";
        private const string OPTIONSFILE = "options.dat";
        private const string PROFILEFILE = "profile.dat";
        /// <summary>
        /// Base address of the mod server. A download appends the mod name and MODFILE, so the mod
        /// name becomes a path segment.
        /// </summary>
        private const string MODSERVER = "http://modshare.example/atomzombiesmasher/mods/";

        /// <summary>
        /// The per-user settings folder (created when missing).
        /// </summary>
        public static string GetSettingsDirectory()
        {
            // CreateDirectory does nothing when the folder already exists, so calling this often
            // is harmless.
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TalnoNo");
            Directory.CreateDirectory(path);
            return path;
        }

        #region Serialized data

        private static bool Save(object data, string path)
        {
            try
            {
                // Profile folders may not exist yet. Creating the parent first lets the first save
                // of a new profile succeed.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (FileStream stream = File.Create(path))
                    new BinaryFormatter().Serialize(stream, data);
                return true;
            }
            catch (Exception e)
            {
                Helpers.ErrorReport("Couldn't save " + path + ": " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Null when the file is missing or does not hold a T.
        /// </summary>
        private static T Load<T>(string path) where T : class
        {
            // A null path arrives from GetLatest when there were no files, and it yields null
            // without touching the disk.
            if (path == null || !File.Exists(path))
                return null;
            // A read error, a format error, or a stored object of another type (through the as
            // cast) all give null rather than throwing.
            try
            {
                using (FileStream stream = File.OpenRead(path))
                    return new BinaryFormatter().Deserialize(stream) as T;
            }
            catch
            {
                return null;
            }
        }

        public static bool OptionsFileExists()
        {
            return File.Exists(Path.Combine(GetSettingsDirectory(), OPTIONSFILE));
        }

        public static void SaveOptions(OptionsData data)
        {
            Save(data, Path.Combine(GetSettingsDirectory(), OPTIONSFILE));
        }

        /// <summary>
        /// The saved options, or the defaults when there are none.
        /// </summary>
        public static OptionsData LoadOptions()
        {
            // A missing or unreadable options file falls back to a fresh OptionsData.
            return Load<OptionsData>(Path.Combine(GetSettingsDirectory(), OPTIONSFILE)) ?? new OptionsData();
        }

        private static string GetProfileDirectory(string profileName)
        {
            // The profile name is used as a folder name. For example, a profile called "Ann" lives
            // in profiles/Ann.
            return Path.Combine(Path.Combine(GetSettingsDirectory(), PROFILEDIR), profileName);
        }

        public static void SaveProfile(ProfileData data)
        {
            // The folder comes from data.name, so a profile whose name has changed is written to a
            // new folder while the old one stays.
            Save(data, Path.Combine(GetProfileDirectory(data.name), PROFILEFILE));
        }

        /// <summary>
        /// The profile saved last; null when there is none (or it is corrupt).
        /// </summary>
        public static ProfileData LoadLatestProfile()
        {
            string dir = Path.Combine(GetSettingsDirectory(), PROFILEDIR);
            if (!Directory.Exists(dir))
                return null;
            List<string> files = new List<string>();
            // Subfolders without a profile file are ignored.
            foreach (string profileDir in Directory.GetDirectories(dir))
                if (File.Exists(Path.Combine(profileDir, PROFILEFILE)))
                    files.Add(Path.Combine(profileDir, PROFILEFILE));
            // With no profile files, GetLatest returns null and Load turns that into a null
            // result.
            return Load<ProfileData>(GetLatest(files.ToArray()));
        }

        /// <summary>
        /// Names of the profiles that have a profile file, sorted.
        /// </summary>
        public static string[] GetProfileNames()
        {
            string dir = Path.Combine(GetSettingsDirectory(), PROFILEDIR);
            List<string> names = new List<string>();
            if (Directory.Exists(dir))
                foreach (string profileDir in Directory.GetDirectories(dir))
                    if (File.Exists(Path.Combine(profileDir, PROFILEFILE)))
                        names.Add(Path.GetFileName(profileDir));
            // The sort ignores case, so "bob" comes before "Carl".
            names.Sort(StringComparer.OrdinalIgnoreCase);
            return names.ToArray();
        }

        public static ProfileData LoadProfile(string profileName)
        {
            return Load<ProfileData>(Path.Combine(GetProfileDirectory(profileName), PROFILEFILE));
        }

        /// <summary>
        /// Deletes the profile with its campaign saves.
        /// </summary>
        public static bool DeleteProfile(string profileName)
        {
            // Recursive delete, returning false on any error, including a folder that does not
            // exist.
            return DeleteFolder(GetProfileDirectory(profileName));
        }

        private static string GetLatest(string[] files)
        {
            string latest = null;
            foreach (string file in files)
                if (latest == null || File.GetLastWriteTimeUtc(file) > File.GetLastWriteTimeUtc(latest))
                    latest = file;
            return latest;
        }

        /// <summary>
        /// Full paths of the profile's campaign saves.
        /// </summary>
        public static string[] GetCampaignArray(string profileName)
        {
            string dir = GetProfileDirectory(profileName);
            if (!Directory.Exists(dir))
                return new string[0];
            // Returns paths rather than names. A profile without a folder gives an empty array.
            return Directory.GetFiles(dir, "*" + SAVESUFFIX);
        }

        public static string LoadLatestCampaignData(string profileName)
        {
            // Returns the path of the newest save, or null when there is none. Pass it to
            // LoadCampaignData or ContinueCampaign.
            return GetLatest(GetCampaignArray(profileName));
        }

        public static CampaignData LoadCampaignData(string path)
        {
            return Load<CampaignData>(path);
        }

        /// <summary>
        /// Writes the campaign to the profile's folder under its save name.
        /// </summary>
        public static bool SaveCampaignData(CampaignData data, string profileName)
        {
            // The file name is savefile plus ".sav", so saving under an existing name overwrites
            // that save.
            return Save(data, Path.Combine(GetProfileDirectory(profileName), data.savefile + SAVESUFFIX));
        }

        /// <summary>
        /// Leaves the menus for the saved campaign.
        /// </summary>
        public static void ContinueCampaign(string path)
        {
            // An unreadable save leaves the menus as they are.
            CampaignData data = LoadCampaignData(path);
            if (data == null)
                return;
            // The file may have been renamed since; it keeps being saved under its present name.
            data.savefile = Path.GetFileNameWithoutExtension(path);
            // Every screen is removed before GeoScape is added, so the campaign screen becomes the
            // only one.
            Assets.screenManager.KillAllScreens();
            Assets.screenManager.AddScreen(new GeoScape(data, data.player.MaxVictoryPoints, data.player.GameModifiers));
        }

        public static string[] GetCleanCampaignNames(string[] paths, string profileName)
        {
            string[] names = new string[paths.Length];
            for (int i = 0; i < paths.Length; i++)
                names[i] = Path.GetFileNameWithoutExtension(paths[i]);
            return names;
        }

        public static DateTime[] GetFileDateTime(string[] paths)
        {
            DateTime[] times = new DateTime[paths.Length];
            for (int i = 0; i < paths.Length; i++)
                times[i] = File.GetLastWriteTime(paths[i]);
            return times;
        }

        public static string[] GetFileDates(string[] paths)
        {
            // The date format follows the current culture.
            return Array.ConvertAll(GetFileDateTime(paths), t => t.ToShortDateString());
        }

        public static string[] GetFileTimes(string[] paths)
        {
            return Array.ConvertAll(GetFileDateTime(paths), t => t.ToShortTimeString());
        }

        public static string[] GetFileCreationDates(string[] paths)
        {
            return Array.ConvertAll(paths, p => File.GetCreationTime(p).ToShortDateString());
        }

        public static bool DeleteFile(string path)
        {
            try
            {
                File.Delete(path);
                // File.Delete does not throw for a missing file, so a missing path also returns
                // true.
                return !File.Exists(path);
            }
            catch
            {
                return false;
            }
        }

        public static bool DeleteFolder(string path)
        {
            try
            {
                Directory.Delete(path, true);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Mods

        /// <summary>
        /// Full paths of the mod folders.
        /// </summary>
        public static string[] GetModArray()
        {
            string dir = Path.Combine(GetSettingsDirectory(), MODDIR);
            // Creates the mods folder, so on a first run the result is an empty array rather than
            // an exception.
            Directory.CreateDirectory(dir);
            string[] mods = Directory.GetDirectories(dir);
            Array.Sort(mods, StringComparer.OrdinalIgnoreCase);
            return mods;
        }

        public static string GetModFullPath(string modName)
        {
            return Path.Combine(Path.Combine(GetSettingsDirectory(), MODDIR), modName);
        }

        public static bool CreateModDir(string modName)
        {
            try
            {
                Directory.CreateDirectory(GetModFullPath(modName));
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool SaveModFile(string modName, string data)
        {
            // The && skips writing the manifest when the folder cannot be created. The writer's
            // own result is passed through.
            return CreateModDir(modName) && Helpers.WriteTextFile(data, Path.Combine(GetModFullPath(modName), MODFILE));
        }

        /// <summary>
        /// Gives a new mod the example mod's manifest.
        /// </summary>
        public static bool CopyBaseModFile(string modName)
        {
            try
            {
                // Needs example_mod to have been written first by CreateExampleMod, and needs the
                // new mod's folder to exist. A missing folder makes the copy throw, which returns
                // false. An existing manifest in the target is overwritten.
                File.Copy(Path.Combine(GetModFullPath("example_mod"), MODFILE), Path.Combine(GetModFullPath(modName), MODFILE), true);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes example_mod with every tunable at its default value; runs at each start.
        /// </summary>
        public static void CreateExampleMod()
        {
            // Rewrites the manifest each time it runs, so any edits made to example_mod itself are
            // replaced by the defaults.
            SaveModFile("example_mod",
                "// Example mod: every value the game lets a mod change, at its default.\n" +
                "// Copy it (Mods > New mod), then change the values you want. Lines are \"KEY value\";\n" +
                "// lists are comma-separated, table rows are separated by ';', colours are r,g,b,a.\n" +
                "{The game as it ships. Use it as the starting point of your own mod.}\n" +
                "NAME example_mod\n" +
                "AUTHOR Teltavel\n" +
                Constants.GetDefaultManifest());
        }

        /// <summary>
        /// Starts downloading a mod's manifest from the mod server; false when it cannot start.
        /// </summary>
        public static bool DownloadMod(string modName, DownloadStringCompletedEventHandler onDone)
        {
            // Without a network the call returns false and onDone is never raised.
            if (!Helpers.IsNetworkAvailable())
                return false;
            try
            {
                WebClient client = new WebClient();
                // The handler is attached before the download starts. Failures during the download
                // reach it through the event's Error property rather than through this method's
                // result.
                client.DownloadStringCompleted += onDone;
                client.DownloadStringAsync(new Uri(MODSERVER + modName + "/" + MODFILE));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A mod's manifest from the mod server; null when it cannot be had.
        /// </summary>
        public static string DownloadMod(string modName)
        {
            try
            {
                // Blocks until the manifest arrives or the request fails.
                return new WebClient().DownloadString(MODSERVER + modName + "/" + MODFILE);
            }
            catch
            {
                return null;
            }
        }

        #endregion
    }
}
