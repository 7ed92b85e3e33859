/*
 * Runs end-of-month and end-of-campaign paths against one game, created through StartOnce and kept
 * in a static ScreenManager so every test in the class reuses it. Each test reseeds Helpers.random
 * with 7 so random picks repeat. Some tests build GeoScape and CityScape objects directly and
 * inspect them. Others push screens onto the shared game and step frames, pressing Return, until
 * the expected screen is on top.
 */
using System;
using System.IO;
using System.Linq;
using SFML.Graphics;
using SFML.Window;
using Xunit;
using static TalnoNo.Tests.TitleJobsTests;

namespace TalnoNo.Tests
{
    /// <summary>
    /// Where a month's mission and the campaign end: the ELEPHANTBIRD month, the debug menu's city
    /// going back to its map, the campaign lost to the Zed and its log exported.
    /// </summary>
    public class CampaignEndTests : Settings
    {
        /// <summary>
        /// Window and start-up options passed to StartOnce. The frame rate option is set high so
        /// frames are not held back.
        /// </summary>
        static readonly string[] args = { "-width", "1280", "-height", "800", "-fullscreen", "0", "-telemetry", "0", "-social", "0", "-framerate", "1000" };

        static ScreenManager shared;
        readonly ScreenManager game;

        public CampaignEndTests()
        {
            // xUnit builds a new instance for every test, so the game lives in the static field,
            // passed by reference, with a 1/60 s step.
            game = StartOnce(ref shared, args, 1 / 60f);
            Helpers.random = new Random(7);
        }

        /// <summary>
        /// Steps the shared game at the same 1/60 s step passed to StartOnce.
        /// </summary>
        void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                game.Update(1 / 60f);
        }

        [Fact]
        public void SuperArtyMonth_TheCityBarHoldsTheElephantbirdCannonBesideTheHelicopter()
        {
            // A campaign map built without a save, using the default victory points and an
            // all-false modifier array.
            GeoScape geo = new GeoScape(null, Constants.DEFAULTVICTORYPOINTS, new bool[Constants.MAXMODIFIERS]);
            geo.player1.SetActiveCard(new EV_SuperArty());
            geo.player1.SetUnitAvailability();
            // The first territory that is not the human base, on a rescue mission; 99 and 1 are
            // passed as they stand.
            CityScape city = new CityScape(geo, Array.FindIndex(geo.Territories, t => !t.IsHumanBase), MissionType.rescue, 99, 1);

            // Under this card the city offers exactly two modes: the helicopter, and a bomb mode
            // that is a SuperBombMode with ELEPHANTBIRDAMOUNTS[0] bombs.
            Assert.Equal(2, city.controlbox.Modes.Length);
            Assert.Contains(city.controlbox.Modes, m => m is HeliMode);
            Assert.Equal(Constants.ELEPHANTBIRDAMOUNTS[0], Assert.IsType<SuperBombMode>(city.controlbox.Modes.Single(m => m is BombMode)).MaxBombs);
        }

        [Fact]
        public void DebugMenusCity_OnReturn_OpensItsMap()
        {
            DebugMenu debug = Open(game, new DebugMenu());
            // The private "buttons" field is read by name, and the click goes through the button's
            // own handler.
            Get<MenuButton[]>(debug, "buttons").Single(b => b.name == "new cityscape").DoClick();
            Frames(30);
            CityScape city = Top<CityScape>(game);

            // Returning is followed by 60 frames. The city is then gone, and its owner GeoScape is
            // the only screen left.
            city.ReturnToGeoscape();
            Frames(60);

            Assert.Same(city.OwnerGeoscape, Top<GeoScape>(game));
            Assert.Single(Screens(game));
        }

        [Fact]
        public void ZedScoreAtTheMaximum_EndsTheCampaignInDefeat_ProfileNotMarked()
        {
            GeoScape geo = new GeoScape(null, Constants.DEFAULTVICTORYPOINTS, new bool[Constants.MAXMODIFIERS]);
            game.AddScreen(geo);
            Frames(40);
            // Raising the zombie score to the player's maximum makes the VictoryTrack play out a
            // defeat.
            geo.player1.AddZombieScore(geo.player1.MaxVictoryPoints);
            game.AddScreen(new VictoryTrack(null, geo.player1, new[] { new Vector2(100, 100) }, new[] { 1 }, new[] { 1 }));
            // At most 20 rounds of 60 frames plus a Return press, stopping as soon as LogScreen is
            // on top.
            for (int i = 0; i < 20 && game.GetTopscreenName() != "LogScreen"; i++)
            {
                Frames(60);
                Keys(game, KeyCode.Return);
            }

            Assert.Equal("LogScreen", game.GetTopscreenName());
            Assert.Contains("CAMPAIGN DEFEAT!", geo.player1.CampaignLog);
            // A defeat leaves the profile's completed-campaign flag false.
            Assert.False(Constants.profileData.hasCompletedCampaign);
            Assert.DoesNotContain(Screens(game), s => s is GeoScape);

            // The log's Export names its file after today's month and day.
            Get<MenuButton[]>(Top<LogScreen>(game), "menuButtons")[0].DoClick();
            // The popup names the exported file. Cutting at the first '/' drops any words before
            // the path.
            string path = Top<Popup>(game).DisplayString.Trim();
            path = path.Substring(path.IndexOf('/'));
            Assert.Contains("Log_" + DateTime.Now.ToString("MMMd", System.Globalization.CultureInfo.InvariantCulture) + "_", Path.GetFileName(path));
            // Removes the exported log so repeated runs leave nothing behind.
            File.Delete(path);
        }
    }
}
