/*
 * Checks how a mod's manifest reaches the game's global Constants. GetManifestDictionary loads a
 * manifest, found by bare mod name or by full path, and reports whether it was found. The new
 * values take effect only once Constants.InitializeVariables runs afterwards. Loading with null,
 * followed by InitializeVariables, brings the defaults back.
 */
using System.IO;
using SFML.Graphics;
using Xunit;

namespace TalnoNo.Tests
{
    public class ManifestTests : Settings
    {
        [Fact]
        public void ExampleModHoldsTheDefaults()
        {
            NewSettingsFolder();
            StorageManager.CreateExampleMod();
            // Taken before anything is loaded, so the example mod can be compared with the values
            // the game starts with.
            int tileSize = Constants.TILESIZE;
            Color uiColor = Constants.UICOLOR;

            // Here the mod is named by its folder name; the next test passes a full path from
            // GetModFullPath, and both forms are accepted.
            Assert.True(Constants.GetManifestDictionary("example_mod"));
            Constants.InitializeVariables();

            Assert.Equal(tileSize, Constants.TILESIZE);
            Assert.Equal(uiColor.G, Constants.UICOLOR.G);
            Assert.Equal(new[] { 1, 2 }, Constants.NEWOUTBREAKLEVELS[1]);
            Assert.Equal(1.25f, Constants.XPBONUSAMOUNTS[1]);
            // The derived constant must come out as π/180, about 0.017453 radians per degree.
            Assert.Equal((float)System.Math.PI / 180f, Constants.DEG2RAD);

            string author, name, description;
            // The mod's author, name and description come from its data file, not from the
            // manifest dictionary.
            Assert.True(Helpers.LoadModDataFile(StorageManager.GetModFullPath("example_mod"), out author, out name, out description));
            Assert.Equal("example_mod", name);
            Assert.StartsWith("The game as it ships", description);
        }

        [Fact]
        public void ModOverridesByKey_AndUnloadingRestoresDefaults()
        {
            NewSettingsFolder();
            int tileSize = Constants.TILESIZE, gold = Constants.GOLDMEDALTHRESHOLD;
            // The test expects these rules. Text in braces and lines starting with // are ignored.
            // For a repeated key the first value wins, so TILESIZE is 20, not 30. Four
            // comma-separated numbers make a colour whose fourth is alpha. Semicolons split
            // NEWOUTBREAKLEVELS into rows. A value that does not parse ("lots") leaves the
            // default. An unknown key does not make the load fail.
            StorageManager.SaveModFile("big_tiles",
                "{Big tiles. TILESIZE 99 in here is text}\n" +
                "NAME big_tiles\n" +
                "// TILESIZE 50\n" +
                "TILESIZE 20\n" +
                "TILESIZE 30\n" +
                "UICOLOR 1,2,3,4\n" +
                "LEVELMILESTONES 5, 6\n" +
                "NEWOUTBREAKLEVELS 1,2;3,4\n" +
                "HELI_NAME Big Bird\n" +
                "GOLDMEDALTHRESHOLD lots\n" +
                "NOSUCHKEY 1\n");

            Assert.True(Constants.GetManifestDictionary(StorageManager.GetModFullPath("big_tiles")));
            Constants.InitializeVariables();
            Assert.Equal(20, Constants.TILESIZE);
            Assert.Equal(4, Constants.UICOLOR.A);
            Assert.Equal(new[] { 5, 6 }, Constants.LEVELMILESTONES);
            Assert.Equal(new[] { 3, 4 }, Constants.NEWOUTBREAKLEVELS[1]);
            Assert.Equal("Big Bird", Constants.HELI_NAME);
            Assert.Equal(gold, Constants.GOLDMEDALTHRESHOLD);

            // An unknown mod reports false.
            Assert.False(Constants.GetManifestDictionary("no_such_mod"));
            // Loading with null reports success and, after InitializeVariables, the default values
            // come back.
            Assert.True(Constants.GetManifestDictionary(null));
            Constants.InitializeVariables();
            Assert.Equal(tileSize, Constants.TILESIZE);
            Assert.Equal("", Constants.HELI_NAME);
        }
    }
}
