/*
 * Runs the game's online features end to end against a server program started for each test on
 * free loopback ports, routing all WebRequest traffic through it by setting the process-wide
 * default proxy. StandIn starts the process and reads its first output line for the HTTP and SMTP
 * ports. A background thread keeps collecting later lines, and Requested turns the newest logged
 * request URL into a path under the server's data folder. Publish writes content there, so a test
 * must let the game make a request once before publishing its answer. Disposing kills the process
 * and points the proxy at port 1 so that later requests fail.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Xunit;
using static TalnoNo.Tests.TitleJobsTests;

namespace TalnoNo.Tests
{
    /// <summary>
    /// The online features against the game-server stand-in (stubs/Server), started as a process on
    /// free loopback ports; the game reaches it as its HTTP proxy, as with http_proxy.
    /// </summary>
    public class OnlineTests : Settings
    {
        /// <summary>
        /// Owns the server process and replaces the global proxy, so each test creates it in a
        /// using block to make sure Dispose stops the process and resets the proxy.
        /// </summary>
        sealed class StandIn : IDisposable
        {
            readonly Process process;
            /// <summary>
            /// Every output line after the first, appended by the reader thread; access is locked
            /// because Requested reads it from the test thread.
            /// </summary>
            readonly List<string> log = new List<string>();
            /// <summary>
            /// A fresh folder name per instance, built from a GUID, so repeated runs never share
            /// sites, mods, mail or ratings.
            /// </summary>
            public readonly string Data = Path.Combine(Path.GetTempPath(), "talnono-server-" + Guid.NewGuid().ToString("N"));
            public readonly int Port, SmtpPort;

            public StandIn(string version)
            {
                // Walks five directories up from the test assembly's folder and into the server's
                // build output; moving either output breaks this path.
                string exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(OnlineTests).Assembly.Location), "../../../../../stubs/Server/bin/Debug/net48/Server.exe"));
                // Port 0 for both listeners lets the server pick free ports; the paths are quoted
                // so spaces survive, and the version is passed as given.
                ProcessStartInfo start = new ProcessStartInfo("mono", string.Format("\"{0}\" --port 0 --smtp-port 0 --data \"{1}\" --version {2}", exe, Data, version));
                start.UseShellExecute = false;
                start.RedirectStandardOutput = true;
                process = Process.Start(start);
                // Blocks until the server prints its ports; this must come before anything else.
                // In a line like "http 41234 smtp 41235 ...", fields 1 and 3 give Port 41234 and
                // SmtpPort 41235.
                string first = process.StandardOutput.ReadLine(); // "http <port> smtp <port> data ..."
                Port = int.Parse(first.Split(' ')[1]);
                SmtpPort = int.Parse(first.Split(' ')[3]);
                // Keeps reading so the redirected pipe never fills and stalls the server; the loop
                // ends when output closes, and IsBackground stops the thread from keeping the test
                // process alive.
                new Thread(() => { string line; while ((line = process.StandardOutput.ReadLine()) != null) lock (log) log.Add(line); }) { IsBackground = true }.Start();
                // DefaultWebProxy is static, so from here every WebRequest in the process reaches
                // this server; xUnit runs tests of one class one after another, which keeps
                // servers from overlapping.
                WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", Port);
            }

            /// <summary>
            /// Where the server keeps the page of the game's latest request for a URL ending in
            /// fileName: sites/&lt;host without www.&gt;/&lt;path&gt;.
            /// </summary>
            public string Requested(string fileName)
            {
                // Polls up to 100 times with a 20 ms sleep after each miss, about two seconds,
                // because the game's request may be logged after this call. Each pass scans newest
                // first, so the latest matching request wins.
                for (int i = 0; i < 100; i++, Thread.Sleep(20))
                    lock (log)
                        for (int j = log.Count - 1; j >= 0; j--)
                        {
                            string[] parts = log[j].Split(' ');
                            Uri url;
                            // Skips lines whose second field is not an absolute URL. Only the path
                            // is matched, so the query string is ignored, and a suffix like ".exe"
                            // matches any path ending that way.
                            if (parts.Length < 2 || !Uri.TryCreate(parts[1], UriKind.Absolute, out url) || !url.AbsolutePath.EndsWith(fileName))
                                continue;
                            string host = url.Host.StartsWith("www.") ? url.Host.Substring(4) : url.Host;
                            return Path.Combine(Data, "sites", host, url.AbsolutePath.TrimStart('/'));
                        }
                // Reached only when no logged request matched after all polls.
                throw new Exception("no request for " + fileName);
            }

            /// <summary>
            /// Depends on Requested, so it throws unless the game has already asked for this file.
            /// The content then answers the game's next request for it.
            /// </summary>
            public void Publish(string fileName, byte[] content)
            {
                string path = Requested(fileName);
                // Creates the site's folders, which may not exist yet.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, content);
            }

            public void Dispose()
            {
                // Waits for the exit after killing, so the process is gone before another test
                // starts its own.
                process.Kill();
                process.WaitForExit();
                // A proxy on an unused port keeps requests failing after the test, where a null
                // proxy would send them out directly.
                WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 1); // nothing listens there
            }
        }

        /// <summary>
        /// Returns "" for a missing file so comparisons don't throw; note that two missing files
        /// compare equal.
        /// </summary>
        static string Text(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        [Fact]
        public void UpdateCheck_OffersTheServersVersion_DownloadsThePatch()
        {
            using (StandIn server = new StandIn("9.5"))
            {
                ScreenManager sm = StartToTitle();
                sm.AddScreen(new UpdateScreen());
                // With no patcher published, this first check returns to the title with no popup.
                // It also logs the request for ".exe" that Publish needs next.
                RunUntil(sm, () => sm.GetTopscreenName() == "TitleScreen"); // no patcher stored: nothing offered
                // Answers the logged request, so the next check finds a patcher.
                server.Publish(".exe", new byte[] { 1, 2, 3 }); // the patcher the check asked for

                UpdateScreen update = new UpdateScreen();
                sm.AddScreen(update);
                RunUntil(sm, () => PopupTitle(sm) == "NEW UPDATE AVAILABLE!");
                Assert.Contains("New version: v9.5", Top<YesNoPopup>(sm).DisplayString);
                // Invokes the popup's yes handler by name; the test then waits for the install
                // prompt.
                Call(update, "OnClickYes", null, EventArgs.Empty);
                RunUntil(sm, () => PopupTitle(sm) == "READY TO INSTALL PATCH");
                // The downloaded file lands in the settings folder under the name the screen
                // chose, and must hold exactly the published bytes.
                string patch = Path.Combine(StorageManager.GetSettingsDirectory(), Get<string>(update, "patcherFileName"));
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(patch));
                sm.App.Close();
            }
            using (StandIn server = new StandIn("10"))
            {
                ScreenManager sm = StartToTitle();
                // A second server reports the whole-number version "10"; with no patcher
                // published, the check again returns straight to the title.
                sm.AddScreen(new UpdateScreen()); // a whole-number version, no patcher stored
                RunUntil(sm, () => sm.GetTopscreenName() == "TitleScreen");
                sm.App.Close();
            }
        }

        [Fact]
        public void ModShare_UploadListRateSortAndDownload()
        {
            using (StandIn server = new StandIn("1.0"))
            {
                ScreenManager sm = StartToTitle();
                ModManager mods = Open(sm, new ModManager());
                // Creates two local mods, which show the two "MOD CREATED!" popups skipped further
                // down.
                Call(mods, "OnSelectModName", null, new GenericArgs { string01 = "alpha_mod" });
                Call(mods, "OnSelectModName", null, new GenericArgs { string01 = "beta_mod" });
                mods.ExitScreen();

                UploadManager upload = Open(sm, new UploadManager(null));
                ModEntry[] local = Get<ModEntry[]>(upload, "modEntries");
                // Uploads in the order alpha, beta, alpha again and example_mod. The expected
                // popups show a repeat upload is refused as existing and example_mod ends in an
                // error.
                foreach (string name in new[] { "alpha_mod", "beta_mod", "alpha_mod", "example_mod" })
                {
                    Set(upload, "selectedIndex", Array.FindIndex(local, m => m.name == name));
                    Call(upload, "OnClickUpload", null, EventArgs.Empty);
                }
                List<string> titles = Screens(sm).OfType<Popup>().Select(p => Get<string>(p, "displayTitle")).Skip(2).ToList(); // after the two "MOD CREATED!"
                Assert.Equal(new[] { "MOD UPLOADED!", "MOD UPLOADED!", "MOD ALREADY EXISTS", "UPLOAD ERROR" }, titles);
                // The server's manifest.txt for alpha_mod must match the local mod file byte for
                // byte as text.
                Assert.Equal(Text(Path.Combine(StorageManager.GetModFullPath("alpha_mod"), StorageManager.MODFILE)), Text(Path.Combine(server.Data, "mods", "alpha_mod", "manifest.txt")));

                // Ratings: two up for alpha, one down for beta.
                mods = Open(sm, new ModManager());
                // Each call's two numbers add to the name's up and down counts on the server. The
                // file holds one "name up down" line per mod, in the order the names were first
                // rated.
                Call(mods, "SendRating", "alpha_mod", 1, 0);
                Call(mods, "SendRating", "alpha_mod", 1, 0);
                Call(mods, "SendRating", "beta_mod", 0, 1);
                Assert.Equal("alpha_mod 2 0\nbeta_mod 0 1\n", Text(Path.Combine(server.Data, "ratings.txt")));

                // Removing alpha locally makes it a download candidate; beta is passed as
                // installed and must show as downloaded.
                StorageManager.DeleteFolder(StorageManager.GetModFullPath("alpha_mod"));
                FileShare share = Open(sm, new FileShare(new[] { "beta_mod" }, null));
                // Waits until sorting is allowed and the ratings have been merged into the list.
                RunUntil(sm, () => Get<bool>(share, "canSort") && Get<ModEntry[]>(share, "modEntries").Any(m => m.ratingsUp > 0));
                ModEntry[] online = Get<ModEntry[]>(share, "modEntries");
                ModEntry alpha = online.Single(m => m.name == "alpha_mod");
                Assert.Equal(Constants.profileData.name, alpha.author);
                // The upload happened earlier in this run, so the listed date is today.
                Assert.Equal(DateTime.Today, alpha.dateRaw);
                Assert.True(online.Single(m => m.name == "beta_mod").isDownloaded);
                // By rating, alpha (2 up) comes before beta (0 up, 1 down).
                Call(share, "SortRating", null, EventArgs.Empty);
                Assert.Equal(new[] { "alpha_mod", "beta_mod" }, Get<ModEntry[]>(share, "modEntries").Select(m => m.name).ToArray());
                Call(share, "OnSortName", null, EventArgs.Empty);
                // The first click sorts by name A to Z; the second reverses it to beta, alpha.
                Call(share, "OnSortName", null, EventArgs.Empty); // second click: Z to A
                Assert.Equal(new[] { "beta_mod", "alpha_mod" }, Get<ModEntry[]>(share, "modEntries").Select(m => m.name).ToArray());

                // After that sort, index 1 is alpha_mod, the mod deleted earlier.
                Set(share, "selectedIndex", 1);
                Call(share, "OnClickDownload", null, EventArgs.Empty);
                // Waits for the download to recreate the mod file, then checks it equals the
                // server's manifest.
                RunUntil(sm, () => File.Exists(Path.Combine(StorageManager.GetModFullPath("alpha_mod"), StorageManager.MODFILE)));
                Assert.Equal(Text(Path.Combine(server.Data, "mods", "alpha_mod", "manifest.txt")), Text(Path.Combine(StorageManager.GetModFullPath("alpha_mod"), StorageManager.MODFILE)));
                sm.App.Close();
            }
        }

        [Fact]
        public void News_TickerDevnotesChangelogAndNewsletter()
        {
            using (StandIn server = new StandIn("1.0"))
            {
                ScreenManager sm = StartToTitle();
                // Social fetching runs only while doSocial is set, and it stays on for this test.
                Constants.doSocial = true;
                // These three are built only so their requests are logged, which Publish needs to
                // find each URL.
                new SocialManager();
                new DevnotesScreen();
                Open(sm, new VersionHistoryScreen()).ExitScreen();
                server.Publish("motd.txt", System.Text.Encoding.UTF8.GetBytes("Zeds sighted downtown\nhttp://news.example/zeds\n"));
                // The surrounding spaces are published so the test can check the ticker trims
                // them.
                server.Publish("fb.php", System.Text.Encoding.UTF8.GetBytes("  Our page says hi  "));
                // Two statuses; the expected ticker text is the second, so the one starting with
                // "@" is passed over.
                server.Publish(".xml", System.Text.Encoding.UTF8.GetBytes("<statuses><status><text>@fan thanks</text></status><status><text>Patch is out</text></status></statuses>"));
                server.Publish("devnotes.txt", System.Text.Encoding.UTF8.GetBytes("On llamas\nWhy they fly.\nhttp://news.example/llamas\n"));
                server.Publish("version.txt", System.Text.Encoding.UTF8.GetBytes("1.9\nFaster llamas.\n")); // the changelog's host

                // A new SocialManager fetches again, now that answers exist on the server.
                SocialManager social = new SocialManager();
                SocialButton[] ticker = Get<SocialButton[]>(social, "socialbuttons");
                // Slot 0 comes from the XML, slot 1 from fb.php and slot 2 from motd.txt, whose
                // second line becomes the button's url.
                RunUntil(sm, () => Get<string>(ticker[0], "text_raw") == "Patch is out" && Get<string>(ticker[1], "text_raw") == "Our page says hi" && ticker[2].url == "http://news.example/zeds");
                Assert.Equal("Patch is out", Get<string>(ticker[0], "text_raw"));
                Assert.Equal("Our page says hi", Get<string>(ticker[1], "text_raw"));
                Assert.Equal("Zeds sighted downtown", Get<string>(ticker[2], "text_raw"));
                Assert.Equal("http://news.example/zeds", ticker[2].url);

                MenuButton note = Get<MenuButton[]>(new DevnotesScreen(), "noteButtons").Single();
                // The note's three published lines fill name, parameterStr1 and parameterStr2 in
                // order.
                Assert.Equal(new[] { "On llamas", "Why they fly.", "http://news.example/llamas" }, new[] { note.name, note.parameterStr1, note.parameterStr2 });

                // The changelog title is built from the first line of version.txt.
                Assert.Equal("Version 1.9 changelog", Get<string>(Open(sm, new VersionHistoryScreen()), "title"));

                NewsletterScreen newsletter = Open(sm, new NewsletterScreen());
                // An invalid address, a valid one, then the same address in other case. The third
                // is reported as already subscribed, and only the first spelling is stored.
                foreach (string email in new[] { "not an address", "fan@mail.example", "FAN@mail.example" })
                {
                    Get<TextBox>(newsletter, "textBox").SetFinalString(email);
                    Call(newsletter, "SubmitEmail");
                }
                List<string> titles = Screens(sm).OfType<Popup>().Select(p => Get<string>(p, "displayTitle")).ToList();
                Assert.Equal(new[] { "Invalid email address", "Check your Email!", "Already Subscribed!" }, titles);
                Assert.Equal("fan@mail.example\n", File.ReadAllText(Directory.GetFiles(Path.Combine(server.Data, "newsletter")).Single()));
                sm.App.Close();
            }
        }

        /// <summary>
        /// Makes the test process read its .config from the given file, as TalnoNo.exe reads its own
        /// (Mono keeps the file name in the domain's setup and the parsed file in ConfigurationManager).
        /// </summary>
        static void UseConfigFile(string path)
        {
            // Takes the domain's live setup object through a non-public Mono getter, so setting
            // ConfigurationFile changes the file the domain itself names.
            AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetMethod("get_SetupInformationNoCopy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(AppDomain.CurrentDomain, null);
            setup.ConfigurationFile = path;
            Type manager = Type.GetType("System.Configuration.ConfigurationManager, System.Configuration, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
            Type system = manager.Assembly.GetType("System.Configuration.ClientConfigurationSystem");
            // Replaces ConfigurationManager's static config system with a new one, dropping the
            // parsed file so the next read parses the new path.
            manager.GetField("configSystem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, Activator.CreateInstance(system, true));
        }

        [Fact]
        public void BugReport_MailReachesTheServerNamedInTheConfig()
        {
            using (StandIn server = new StandIn("1.0"))
            {
                // Config state is process-wide, so the original path is kept and restored in
                // finally.
                string original = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                string config = Path.Combine(server.Data, "TalnoNo.exe.config");
                string shipped = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(OnlineTests).Assembly.Location), "../../../../../stubs/Server/TalnoNo.exe.config"));
                // Copies the shipped config, swapping its mail port attribute for the server's
                // SMTP port so the report's mail reaches the server.
                File.WriteAllText(config, File.ReadAllText(shipped).Replace("port=\"2525\"", "port=\"" + server.SmtpPort + "\""));
                UseConfigFile(config);
                try
                {
                    ScreenManager sm = StartToTitle();
                    ReportaBug report = Open(sm, new ReportaBug());
                    // An empty message is refused at once, with no wait.
                    Call(report, "OnClickSubmit", null, EventArgs.Empty); // nothing typed
                    Assert.Equal("MISSING MESSAGE", PopupTitle(sm));
                    Get<TextBox>(report, "textBox").SetFinalString("The llama is stuck.");
                    Call(report, "OnClickSubmit", null, EventArgs.Empty);
                    RunUntil(sm, () => PopupTitle(sm) == "MESSAGE SENT");
                    // The server stores each mail as a file; exactly one must exist, with the
                    // game-title subject and the typed text.
                    string mail = File.ReadAllText(Directory.GetFiles(Path.Combine(server.Data, "mail")).Single());
                    Assert.Contains("Subject: [" + Resources.gameTitle + " feedback]", mail);
                    Assert.Contains("The llama is stuck.", mail);

                    // Nothing answers on the mail port: the report's own error.
                    File.WriteAllText(config, File.ReadAllText(config).Replace("port=\"" + server.SmtpPort + "\"", "port=\"1\""));
                    UseConfigFile(config);
                    report = Open(sm, new ReportaBug());
                    Get<TextBox>(report, "textBox").SetFinalString("Still stuck.");
                    Call(report, "OnClickSubmit", null, EventArgs.Empty);
                    RunUntil(sm, () => PopupTitle(sm) == "CONNECTION ERROR");
                    sm.App.Close();
                }
                finally
                {
                    // Runs even when an assertion fails, so later tests read the normal config.
                    UseConfigFile(original);
                }
            }
        }

        [Fact]
        public void Offline_EachFeatureShowsItsOwnErrorOrGoesOnWithout()
        {
            ScreenManager sm = StartToTitle();
            // No server in this test; every web request fails to connect.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 1); // nothing listens there
            // A failed update check falls back to the title screen without a popup.
            sm.AddScreen(new UpdateScreen());
            RunUntil(sm, () => sm.GetTopscreenName() == "TitleScreen");

            // The file share's list and ratings, a mod's rating and the social ticker fail quietly, as their code does.
            FileShare share = Open(sm, new FileShare(new string[0], null));
            RunUntil(sm, () => Get<bool>(share, "canSort"));
            Assert.Null(Get<ModEntry[]>(share, "modEntries"));
            share.ExitScreen();
            ModManager mods = Open(sm, new ModManager());
            Set(mods, "selectedIndex", 0);
            // Rating offline leaves the local count at 0.
            Call(mods, "OnUpRate", null, EventArgs.Empty);
            Assert.Equal(0, Get<ModEntry[]>(mods, "modEntries")[0].ratingsUp);
            // Turned on only while the ticker is built, then off again.
            Constants.doSocial = true;
            SocialButton[] ticker = Get<SocialButton[]>(new SocialManager(), "socialbuttons");
            Constants.doSocial = false;
            Run(sm, 30);
            Assert.All(ticker, button => Assert.Null(Get<string>(button, "text_raw")));
            // The third button keeps its default url when nothing is fetched, and none of these
            // failures raise a popup.
            Assert.Equal("http://blendogames.example", ticker[2].url);
            Assert.Null(PopupTitle(sm));

            // Creates a fresh local mod so the upload below has something to send.
            Call(mods, "OnSelectModName", null, new GenericArgs { string01 = "lonely_mod" });
            mods.ExitScreen();
            UploadManager upload = Open(sm, new UploadManager(null));
            Set(upload, "selectedIndex", Array.FindIndex(Get<ModEntry[]>(upload, "modEntries"), m => m.name == "lonely_mod"));
            Call(upload, "OnClickUpload", null, EventArgs.Empty);
            Assert.Equal("UPLOAD ERROR", PopupTitle(sm));

            NewsletterScreen newsletter = Open(sm, new NewsletterScreen());
            Get<TextBox>(newsletter, "textBox").SetFinalString("fan@mail.example");
            // The newsletter reports its own "Error!" popup when offline.
            Call(newsletter, "SubmitEmail");
            Assert.Equal("Error!", PopupTitle(sm));

            // With no devnotes fetched, the screen builds no note buttons.
            Assert.Null(Get<MenuButton[]>(new DevnotesScreen(), "noteButtons"));
            sm.App.Close();
        }
        [Fact]
        public void FileShareRecordsAndRatings_ParseByTheirMarkersAndNames()
        {
            ScreenManager sm = StartToTitle();
            FileShare share = new FileShare(new string[0], null);
            // Reflection writes out parameters back into the array, so args[1..4] receive name,
            // description, author and date. The description may contain newlines.
            object[] args = { "big_tiles<<.desc.>>Bigger.\nTiles.<<.author.>>ann<<.date.>>March 5, 2011", null, null, null, null };
            Assert.True((bool)Call(share, "ParseDownloadedInfo", args));
            Assert.Equal(new object[] { "big_tiles", "Bigger.\nTiles.", "ann", "March 5, 2011" }, args.Skip(1).ToArray());
            // A record lacking the author and date markers is rejected.
            Assert.False((bool)Call(share, "ParseDownloadedInfo", "no_markers<<.desc.>>text", null, null, null, null));

            ModEntry[] entries = { new ModEntry { name = "Big_Tiles" }, new ModEntry { name = "slow zeds" } };
            // The results show "big_tiles" matched "Big_Tiles" regardless of case, and "slow zeds"
            // ended with 0 up and 4 down, the counts on the last line.
            Helpers.ParseModRatings("// up down\nbig_tiles 3 1\nslowzeds 2\nslow_zeds x 1\nslowzeds 0 4\n", entries);
            Assert.Equal(new[] { 3, 1, 0, 4 }, new[] { entries[0].ratingsUp, entries[0].ratingsDown, entries[1].ratingsUp, entries[1].ratingsDown });
            sm.App.Close();
        }
    }
}
