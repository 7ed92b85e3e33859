using System.IO;
using Xunit;

namespace TalnoNo.Tests
{
    public class StorageTests : Settings
    {
        [Fact]
        public void OptionsSavedAndReadBack_CorruptFileGivesDefaults()
        {
            string settings = NewSettingsFolder();
            Assert.False(StorageManager.OptionsFileExists());
            Assert.Equal(1024, StorageManager.LoadOptions().VideoWidth);

            OptionsData options = new OptionsData();
            options.VideoWidth = 1280;
            options.musicVolume = 15;
            options.colorblind = true;
            options.p2_action = 9;
            StorageManager.SaveOptions(options);

            Assert.True(StorageManager.OptionsFileExists());
            OptionsData read = StorageManager.LoadOptions();
            Assert.Equal(1280, read.VideoWidth);
            Assert.Equal(15, read.musicVolume);
            Assert.True(read.colorblind);
            Assert.Equal(9, read.p2_action);

            File.WriteAllText(Path.Combine(settings, "options.dat"), "not options");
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
            File.SetLastWriteTimeUtc(Path.Combine(settings, StorageManager.PROFILEDIR, "Ann", "profile.dat"), System.DateTime.UtcNow.AddMinutes(-5));
            ProfileData bob = new ProfileData();
            bob.name = "Bob";
            bob.stat_missions = 3;
            StorageManager.SaveProfile(bob);

            ProfileData latest = StorageManager.LoadLatestProfile();
            Assert.Equal("Bob", latest.name);
            Assert.Equal(3, latest.stat_missions);
            Assert.Empty(StorageManager.GetCampaignArray("Bob"));

            File.WriteAllText(Path.Combine(settings, StorageManager.PROFILEDIR, "Bob", "profile.dat"), "broken");
            Assert.Null(StorageManager.LoadLatestProfile());
        }
    }
}
