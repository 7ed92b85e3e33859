/*
 * Checks StorageManager reading options and profiles from a new, empty settings folder per test.
 * An absent or unreadable options.dat still gives default options, with a width of 1024. The
 * latest profile is the one whose profile.dat was written most recently, and null comes back when
 * there is none or when that newest file can't be read.
 */
using System.IO;
using Xunit;

namespace TalnoNo.Tests
{
    public class StorageTests : Settings
    {
        [Fact]
        public void Options_MissingOrCorruptFileGivesDefaults()
        {
            string settings = NewSettingsFolder();
            Assert.False(StorageManager.OptionsFileExists());
            Assert.Equal(1024, StorageManager.LoadOptions().VideoWidth);

            File.WriteAllText(Path.Combine(settings, "options.dat"), "not options");
            Assert.True(StorageManager.OptionsFileExists());
            Assert.Equal(1024, StorageManager.LoadOptions().VideoWidth);
        }

        [Fact]
        public void LatestProfileIsTheOneSavedLast_NoneOrCorruptGivesNull()
        {
            string settings = NewSettingsFolder();
            Assert.Null(StorageManager.LoadLatestProfile());

            ProfileData ann = new ProfileData();
            ann.name = "Ann";
            StorageManager.SaveProfile(ann);
            // Backdating Ann's file by five minutes makes Bob's the newest, however quickly the
            // two saves follow each other.
            File.SetLastWriteTimeUtc(Path.Combine(settings, StorageManager.PROFILEDIR, "Ann", "profile.dat"), System.DateTime.UtcNow.AddMinutes(-5));
            ProfileData bob = new ProfileData();
            bob.name = "Bob";
            bob.stat_missions = 3;
            StorageManager.SaveProfile(bob);

            ProfileData latest = StorageManager.LoadLatestProfile();
            Assert.Equal("Bob", latest.name);
            Assert.Equal(3, latest.stat_missions);
            Assert.Empty(StorageManager.GetCampaignArray("Bob"));

            // Only the newest file is broken, yet the result is null rather than falling back to
            // Ann.
            File.WriteAllText(Path.Combine(settings, StorageManager.PROFILEDIR, "Bob", "profile.dat"), "broken");
            Assert.Null(StorageManager.LoadLatestProfile());
        }
    }
}
