/*
 * Holds the game's tunables and run-time state, and overlays a mod's manifest onto the tunables
 * through reflection. The static constructor records each tunable's declared value.
 * GetManifestDictionary reads a mod's "KEY value" lines into a private map, and
 * InitializeVariables then resets every tunable and applies that map, so the two must be called in
 * that order. Parse turns manifest text into ints, floats, bools, colours and nested arrays, and
 * Format does the reverse for GetDefaultManifest. The values are static and shared by the whole
 * game, so a call to InitializeVariables changes them for every reader at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// Game-wide settings and tunables. Every field named in capitals is a tunable: a loaded mod's
    /// manifest.txt overrides it by name ("KEY value" lines; arrays comma-separated, rows of a
    /// table separated by ';', colours "r,g,b,a").
    /// </summary>
    public static class Constants
    {
        // State
        public static OptionsData optionsData = StorageManager.LoadOptions();
        /// <summary>
        /// Lower-case fields like these hold game state, not tunables: Tunables skips any name that
        /// changes when upper-cased, so a manifest never sets them and InitializeVariables never
        /// resets them.
        /// </summary>
        public static ProfileData profileData;
        public static string loadedModName;
        public static string loadedModPath;
        public static bool soundEnabled = true;
        public static bool doSocial = true;
        public static bool joystickEnabled = false;
        public static bool telemetry = true;
        public static float worldTimer;
        public static float systemVolumeModifier = 1.0f;

        // Sizes and counts
        public static int TILESIZE = 16;
        public static int MAXPLAYERS = 3;
        /// <summary>
        /// These counts are computed from the enums when the class loads, and that computed value
        /// is what becomes the default. Their names are in capitals, so a manifest can still
        /// override them.
        /// </summary>
        public static int MAXMODIFIERS = Enum.GetValues(typeof(CampaignModifier)).Length;
        public static int MAXMILESTONES = Enum.GetValues(typeof(MilestoneTypes)).Length;
        public static int MAXUPGRADES = Enum.GetValues(typeof(UpgradeType)).Length;
        public static int MAXTUTORIALS = 8;
        public static int MAXPERSONSPERTILE = 4;
        // The campaign length a Player starts with (its maxVictoryPoints); one mission alone
        // scores about a hundred points. The MS_* milestones lie at the same shares of it.
        public static int DEFAULTVICTORYPOINTS = 5000;
        public static int START_YEAR = 1962;
        public static int SUPPLYBAR_HEIGHT = 40;
        public static int BARHEIGHT = 80;
        public static int UI_TOOLTIP1_Y = 140;
        public static int UI_TOOLTIP2_Y = 110;
        public static int UI_TOOLTIP3_Y = 80;
        public static int ACTIONBUTTONGAP = 8;
        public static int PHOTOWIDTH = 160;
        public static int PHOTOHEIGHT = 200;
        public static int PERSONWIDTH = 3;
        public static int PERSONHEIGHT = 6;
        public static int ZOMBIEWIDTH = 3;
        public static int SUPERZOMBIEWIDTH = 6;
        public static int SUPERZOMBIEHEIGHT = 12;
        /// <summary>
        /// Multiply degrees by this factor to get radians, e.g. 180 * DEG2RAD = π. Its name has no
        /// lower-case letters, so it is a tunable like the rest.
        /// </summary>
        public static float DEG2RAD = (float)Math.PI / 180f;

        // Timing
        public static float DOUBLECLICKTIMER = 0.3f;
        public static float GAME_SIGNATURETIME = 0.6f;
        public static float ZEPMOVETIME = 2f;
        public static float ZEPWAITTIME = 1f;
        public static float DAYTIME_SECONDS = 60f;
        public static float NIGHTTIME_SECONDS = 30f;
        public static float TIMESCALE_DEFAULT = 1f;
        public static float TIMESCALE_MIN = 0f;
        public static float TIMESCALE_MAX = 3f;
        public static float ASSAULTGOLDTIME = 60f;
        public static float ASSAULTSILVERTIME = 120f;
        public static float GAME_BARRAGEGAP = 0.25f;
        public static float GAME_DISPLAYBOMB_FALLTIME = 0.5f;
        public static float INFANTRY_REFIRE = 0.5f;
        public static float SUPERZOMBIE_TIMER = 30f;
        public static float ZED_INITIALDELAY = 3f;
        public static float ZED_SPAWNTIME = 5f;
        public static float STAT_HELI_ARRIVALTIME = 5f;
        public static float STAT_HELI_LOADTIME = 0.5f;

        // Campaign rules
        public static int GAME_MAXZOMBIELEVEL = 5;
        public static int GAME_POPULATIONMIN = 200;
        public static int GAME_POPULATIONMAX = 400;
        public static int GAME_HOMEPOPULATION = 1200;
        public static int GAME_MAXSPAWNERS_PERSIDE = 1;
        public static int GAME_ASSAULTSPREAD = 3;
        public static int GAME_ASSAULTTHRESHOLD = 2;
        public static int GAME_ASSAULTSCIENTISTREWARD = 10;
        public static int GAME_ASSAULT_VP_REWARD = 5;
        public static float GAME_HELI_GATHERRADIUS = 3f;
        public static float GAME_OUTBREAK_POINTMOD = 1f;
        public static float GAME_ZOMBIETERRITORY_MULTIPLIER = 2f;
        public static int HUMAN_TERRITORYSCORE = 3;
        public static bool CASCADE_OUTBREAKS = true;
        public static int FORCE_NOQUARTER = 0;
        public static float ALTERNATE_SPAWN_CHANCE = 0.1f;
        public static int ALTERNATE_SPAWN_AMOUNT_MIN = 1;
        public static int ALTERNATE_SPAWN_AMOUNT_MAX = 3;
        public static int ALTERNATE_SPAWN_EPIDEMIC = 2;
        public static float ZOMBIESPEED_CASUAL_MODIFIER = -0.2f;
        public static float ZOMBIESPEED_HARDCORE_MODIFIER = 0.2f;
        public static int ZED_SPAWNAMOUNT = 1;
        public static int ZED_SPAWNWAVES = 5;
        public static int SUPERZOMBIE_MAX = 3;
        public static int LLAMA_COST = 5;
        public static int GOLDMEDALTHRESHOLD = 20;
        public static int SILVERMEDALTHRESHOLD = 10;
        public static int RESCUEAMOUNT_1 = 10;
        public static int RESCUEAMOUNT_2 = 20;
        public static int RESCUEAMOUNT_3 = 30;
        public static int RESCUEAMOUNT_4 = 40;
        public static int RESCUEAMOUNT_5 = 50;
        public static int RESCUEAMOUNT_DEFAULT = 25;
        public static int MERCS_MAX = 4;
        public static int MERCS_MAX_PLUS = 5;
        public static int PARTYWAGON_MERCS = 6;
        public static int MERCS_AMT_ARTILLERY = 2;
        public static int MERCS_AMT_BARRICADE = 2;
        public static int MERCS_AMT_DYNAMITE = 2;
        public static int MERCS_AMT_INFANTRY = 2;
        public static int MERCS_AMT_LANDMINE = 2;
        public static int MERCS_AMT_NECTAR = 2;
        public static int MERCS_AMT_SNIPERS = 2;
        public static int MERCS_OFFENSIVE_ARTILLERY = 1;
        public static int MERCS_OFFENSIVE_BARRICADE = 0;
        public static int MERCS_OFFENSIVE_DYNAMITE = 1;
        public static int MERCS_OFFENSIVE_INFANTRY = 1;
        public static int MERCS_OFFENSIVE_LANDMINE = 0;
        public static int MERCS_OFFENSIVE_NECTAR = 0;
        public static int MERCS_OFFENSIVE_SNIPERS = 1;
        /// <summary>
        /// Against the default campaign length of 5000, MS_RESEARCH at 500 sits at a tenth of the
        /// campaign and MS_CATBIRD at 4500 at nine tenths. Each _Z or _H twin carries the same
        /// number as its partner here.
        /// </summary>
        public static int MS_RESEARCH = 500;
        public static int MS_RESEARCH_Z = 500;
        public static int MS_BIGOUTBREAKS = 1000;
        public static int MS_BIGOUTBREAKS_H = 1000;
        // Llamas on demand come after the llama bomb itself: the llama phase runs only once
        // VM_LlamaBomb is set, so bombs bought before it would be lost.
        public static int MS_LLAMAPURCHASEABLE = 2000;
        public static int MS_LLAMAPURCHASEABLE_Z = 2000;
        public static int MS_LLAMABOMB = 1500;
        public static int MS_LLAMABOMB_Z = 1500;
        public static int MS_ELEPHANTBIRD = 2500;
        public static int MS_ELEPHANTBIRD_Z = 2500;
        public static int MS_CABIN = 3000;
        public static int MS_CABIN_Z = 3000;
        public static int MS_SUPERZOMBIES = 3500;
        public static int MS_SUPERZOMBIES_H = 3500;
        public static int MS_EXPLOSIVEBUILDINGS = 4000;
        public static int MS_EXPLOSIVEBUILDINGS_H = 4000;
        public static int MS_CATBIRD = 4500;
        public static int MS_CATBIRD_Z = 4500;
        public static string HELI_NAME = "";

        // Tables
        public static int[] LEVELMILESTONES = { 100, 250, 500, 1000 };
        public static int[] CITYPOPULATIONS = { 100, 150, 200, 250, 300, 350 };
        public static int[] BARRAGEAMOUNTS = { 3, 4, 5, 6 };
        public static int[] SCIENTISTAMOUNTS = { 0, 2, 4, 6, 8, 10 };
        public static int[] LLAMA_UPG_AMOUNTS = { 1, 2, 3, 4 };
        public static int[] ELEPHANTBIRDAMOUNTS = { 1, 2, 3, 4 };
        public static float[] XPBONUSAMOUNTS = { 1f, 1.25f, 1.5f, 2f };
        /// <summary>
        /// These three tables hold twelve entries each. NEWOUTBREAKLEVELS is jagged, so a manifest
        /// writes it as rows split by ';' with each pair split by ',', e.g. "1,1;1,2;...".
        /// </summary>
        public static int[] GAME_NEWOUTBREAKAMOUNTS = { 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4, 5 };
        public static int[][] NEWOUTBREAKLEVELS = { new[] { 1, 1 }, new[] { 1, 2 }, new[] { 1, 2 }, new[] { 1, 3 }, new[] { 2, 3 }, new[] { 2, 3 }, new[] { 2, 4 }, new[] { 2, 4 }, new[] { 3, 4 }, new[] { 3, 5 }, new[] { 3, 5 }, new[] { 4, 5 } };
        public static bool[] OUTBREAKMONTHS = { true, true, true, true, true, true, true, true, true, true, true, true };
        /// <summary>
        /// In a manifest a string array is split on ',' and each item is trimmed, so a name cannot
        /// itself contain a comma.
        /// </summary>
        public static string[] CAMPAIGNMODIFIERNAMES = { "Hot start", "Chooser", "Party wagon", "Permadeath", "Casual", "Triplets", "No quarter", "Hardcore", "Combatant", "Alternate spawns" };
        public static string[] ZEDPEDIA_UNLOCKS = { "zombies", "helicopter" };

        // Colours
        public static Color UICOLOR = new Color(255, 170, 0);
        public static Color PAPERCOLOR = new Color(240, 232, 210);
        public static Color UI_BUTTONIDLE = new Color(60, 60, 60);
        public static Color UI_BUTTONIDLEGLOW = new Color(255, 190, 0);
        public static Color UI_DISABLEDBUTTONCOLOR = new Color(128, 128, 128);
        public static Color RESEARCHCOLOR = new Color(80, 180, 255);
        public static Color ZOMBIECOLOR = new Color(200, 40, 200);
        public static Color HELICOLOR = new Color(100, 220, 100);
        public static Color SUPPLYCOLOR = new Color(255, 220, 60);
        public static Color MERCSCOLOR = new Color(255, 140, 0);
        public static Color BOMBCOLOR = new Color(255, 80, 40);
        public static Color SNIPERCOLOR = new Color(180, 255, 80);
        public static Color INFANTRYCOLOR = new Color(80, 160, 255);
        /// <summary>
        /// Lower alpha values (128, 48) make these path and visibility overlays translucent.
        /// </summary>
        public static Color INFANTRYPATHCOLOR = new Color(80, 160, 255, 128);
        public static Color INFANTRYVISIBILITYCOLOR = new Color(80, 160, 255, 48);
        public static Color GEOHUMANCOLOR = new Color(60, 140, 255);
        public static Color GEOUNCLAIMEDCOLOR = new Color(160, 160, 160);
        public static Color GEOZEPPELINCOLOR = new Color(255, 200, 0);
        public static Color GEOERRORLINECOLOR = new Color(255, 0, 0);
        public static Color TOOLTIPCOLOR = new Color(0, 0, 0, 192);
        public static Color DONECOLOR = new Color(0, 150, 60);
        public static Color DONECOLORHOVER = new Color(0, 200, 80);
        public static Color ZOMBIEBLOODSPURTCOLOR = new Color(120, 0, 120);

        /// <summary>
        /// This is the key/value map from the last successful GetManifestDictionary call. It starts
        /// empty, so InitializeVariables on its own restores the declared values.
        /// </summary>
        private static Dictionary<string, string> manifest = new Dictionary<string, string>();
        /// <summary>
        /// Each tunable's declared value, keyed by its field. It is filled once and then only read,
        /// both to reset fields and to write the default manifest.
        /// </summary>
        private static Dictionary<FieldInfo, object> defaults = new Dictionary<FieldInfo, object>();

        /// <summary>
        /// Static field initializers run before this body, so the values captured here are the
        /// declared ones, before any mod has been applied.
        /// </summary>
        static Constants()
        {
            foreach (FieldInfo field in Tunables())
                defaults[field] = field.GetValue(null);
        }

        /// <summary>
        /// Selects the public static fields whose names equal their own upper-case form. Digits and
        /// underscores do not break the test, so DEG2RAD and UI_TOOLTIP1_Y both qualify.
        /// </summary>
        private static IEnumerable<FieldInfo> Tunables()
        {
            foreach (FieldInfo field in typeof(Constants).GetFields(BindingFlags.Public | BindingFlags.Static))
                if (field.Name == field.Name.ToUpperInvariant())
                    yield return field;
        }

        /// <summary>
        /// Reads the manifest of a mod (its name or its folder); null goes back to the defaults.
        /// False when the manifest cannot be read. InitializeVariables applies it.
        /// </summary>
        public static bool GetManifestDictionary(string mod)
        {
            // A fresh map is built and only assigned at the end. If the read fails, the early
            // return leaves the previous manifest in place.
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (mod != null)
            {
                // An argument that is an existing directory is used as the mod folder as it
                // stands. Any other argument is treated as a mod name and resolved through
                // StorageManager.
                string folder = Directory.Exists(mod) ? mod : StorageManager.GetModFullPath(mod);
                string raw = Helpers.io.GetFileContents(Path.Combine(folder, StorageManager.MODFILE));
                // When the manifest file cannot be read the method returns false. The tunables
                // keep whatever InitializeVariables last gave them.
                if (raw == null)
                    return false;
                // Removes the span from the first '{' to the first '}' after it, braces included,
                // before the lines are parsed. If there is no '}' after the '{', nothing is
                // removed.
                int open = raw.IndexOf('{'), close = raw.IndexOf('}');
                if (open >= 0 && close > open)
                    raw = raw.Remove(open, close - open + 1);
                foreach (string line in Helpers.CommentStrip(raw))
                {
                    // Each line splits into a key and the rest of the line, on the first run of
                    // spaces or tabs. A line holding only a key gives one part, so the check below
                    // drops it.
                    string[] pair = line.Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                    // The first line for a key wins and later duplicates are ignored. Keys are
                    // compared case-sensitively, so "tilesize" does not reach TILESIZE.
                    if (pair.Length == 2 && !values.ContainsKey(pair[0]))
                        values.Add(pair[0], pair[1].Trim());
                }
            }
            // The map is replaced as a whole, so keys from a previously loaded mod do not carry
            // over. A null mod lands here with an empty map.
            manifest = values;
            return true;
        }

        /// <summary>
        /// Sets every tunable to its default, then to the manifest's value where it names one.
        /// </summary>
        public static void InitializeVariables()
        {
            // Every field is first reset to its default, so a mod that leaves out a key gets the
            // declared value rather than one set by an earlier mod.
            foreach (KeyValuePair<FieldInfo, object> pair in defaults)
            {
                pair.Key.SetValue(null, pair.Value);
                string text;
                if (!manifest.TryGetValue(pair.Key.Name, out text))
                    continue;
                try
                {
                    // When Parse throws, this assignment is skipped and the field keeps the
                    // default set just above. For example, "TILESIZE 16.5" fails the int
                    // conversion and TILESIZE stays 16.
                    pair.Key.SetValue(null, Parse(text, pair.Key.FieldType));
                }
                catch (Exception)
                {
                    // Malformed values are reported one by one, and the loop continues with the
                    // remaining fields.
                    Helpers.ErrorReport(string.Format("Mod value {0} \"{1}\" is not a {2}", pair.Key.Name, text, pair.Key.FieldType.Name));
                }
            }
        }

        /// <summary>
        /// The default tunables as manifest lines, for the example mod.
        /// </summary>
        internal static string GetDefaultManifest()
        {
            // Each tunable becomes one "NAME value" line in the form GetManifestDictionary reads
            // back.
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            foreach (KeyValuePair<FieldInfo, object> pair in defaults)
                text.AppendLine(pair.Key.Name + " " + Format(pair.Value));
            return text.ToString();
        }

        /// <summary>
        /// Converts manifest text to the field's type, calling itself for array elements. A parsed
        /// array takes the manifest's item count, not the length of the default.
        /// </summary>
        private static object Parse(string text, Type type)
        {
            if (type.IsArray)
            {
                // In a jagged array the rows are split on ';' and each row on ','. For example,
                // "1,1;1,2" gives two int[] rows, {1,1} and {1,2}.
                string[] items = text.Split(type.GetElementType().IsArray ? ';' : ',');
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++)
                    array.SetValue(Parse(items[i].Trim(), type.GetElementType()), i);
                return array;
            }
            if (type == typeof(Color))
            {
                string[] c = text.Split(',');
                // Each component goes through byte.Parse, so a part above 255 or fewer than three
                // parts throws. InitializeVariables catches that and reports it.
                return new Color(byte.Parse(c[0]), byte.Parse(c[1]), byte.Parse(c[2]), c.Length > 3 ? byte.Parse(c[3]) : (byte)255);
            }
            // The invariant culture makes "0.25" parse the same way on every system locale. Bools
            // accept "True" or "false" as Convert reads them.
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Formats a value so that Parse can read it back: ';' between the rows of a jagged array,
        /// ',' between items, and colours always written with all four components.
        /// </summary>
        private static string Format(object value)
        {
            if (value is Array)
            {
                List<string> items = new List<string>();
                foreach (object item in (Array)value)
                    items.Add(Format(item));
                return string.Join(value.GetType().GetElementType().IsArray ? ";" : ",", items.ToArray());
            }
            if (value is Color)
            {
                Color c = (Color)value;
                return string.Format("{0},{1},{2},{3}", c.R, c.G, c.B, c.A);
            }
            if (value is float)
                return ((float)value).ToString("R", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
