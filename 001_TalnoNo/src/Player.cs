/*
 * Holds one campaign's player state: mercenary control modes, zeppelins, goodie and card decks,
 * scores, supplies, milestones, modifiers and unlocked reference pages. It saves and restores that
 * state through ISerializable under fixed string keys. Modes, goodies and cards are stored by type
 * name and rebuilt by matching that name against fixed lists of fresh instances. Before each
 * mission SetUnitAvailability decides which modes may be fielded, using the modifier flags,
 * milestones and the per-mode bench time it keeps updated. The supply figure shown on screen
 * trails the real count and Update eases it toward that count each frame, while VictoryEndGame
 * starts a chain of popup, cinematic and closing screens linked by event handlers.
 */
using System;
using System.Collections.Generic;

#region Imports
using SFML.Audio;
using SFML.Window;
using System.Runtime.Serialization;
#endregion

namespace TalnoNo
{
    /// <summary>
    /// Marked serializable and implementing ISerializable, so the formatter calls GetObjectData to
    /// write it and the (SerializationInfo, StreamingContext) constructor to read it back; any key
    /// used by both must have the same name and type in each.
    /// </summary>
    [Serializable]
    public class Player : ISerializable
    {
        #region Declarations

        /// <summary>
        /// Pace constant handed to Helpers.GetDelta in Update when advancing supplyTransition, so
        /// it sets how fast the displayed supply counter catches up.
        /// </summary>
        private const float SUPPLYTRANSITION = 0.4f;

        /// <summary>
        /// Cap applied to both sides' scores only when they are shown or logged at campaign end;
        /// SetVictoryPoints can change it and it is saved.
        /// </summary>
        int maxVictoryPoints = 5000;
        string zeppelinName;
        /// <summary>
        /// Default player name, used until Name is set; the loading constructor overwrites it with
        /// the saved one.
        /// </summary>
        string name = "Miguel Bustamante";

        /// <summary>
        /// Progress of the supply counter animation, where 1 means finished; AddSupplies resets it
        /// to 0 and Update raises it again.
        /// </summary>
        float supplyTransition = 1.0f;
        int supplies = 0;
        /// <summary>
        /// Starts at the default and is kept within TIMESCALE_MIN..TIMESCALE_MAX and rounded to one
        /// decimal by SetTimescale and ChangeTimescale.
        /// </summary>
        float timeScale = Constants.TIMESCALE_DEFAULT;

        #endregion

        #region Properties
        public string ZeppelinName
        { get { return zeppelinName; } }
        public int MaxVictoryPoints
        { get { return maxVictoryPoints; } }
        public Card ActiveCard
        { get { return activeCard; } }
        public string CampaignLog
        { get { return campaignLog; } }
        public int HumanScore
        { get { return humanScore; } }
        public int ZombieScore
        { get { return zombieScore; } }
        public int MissionCount
        { get { return missionCount; } }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public int Supplies
        { get { return supplies; } }
        public int DisplaySupplies
        { get { return displaySupplies; } }
        public int Scientists
        { get { return scientists; } }
        public float TimeScale
        { get { return timeScale; } }
        /// <summary>
        /// Each array property here builds a new array from its list on every call, so writing into
        /// the result never adds, removes or reorders entries in the player's lists.
        /// </summary>
        public string[] zedpedia_Pages
        { get { return zedpedia_unlocks.ToArray(); } }
        public Zeppelin[] Zeppelins
        { get { return zeppelins.ToArray(); } }
        public ControlMode[] controlmodes
        { get { return controlModes.ToArray(); } }
        public bool[] TutorialArray
        { get { return tutorialArray; } }
        public void SetMissionAttempt(int value)
        {
            missionAttempt = value;
        }
        public bool[] GameModifiers
        { get { return gameModifiers; } }
        /// <summary>
        /// Stores the array reference itself, so later writes through SetGameModifiers(modType,
        /// value) also change the caller's array.
        /// </summary>
        public void SetGameModifiers(bool[] mods)
        { gameModifiers = mods; }
        public void SetGameModifiers(CampaignModifier modType, bool value)
        {
            // Indexes by the enum's integer value, so the array must be longer than the largest
            // CampaignModifier value used.
            gameModifiers[(int)modType] = value;
        }
        /// <summary>
        /// Current level for the upgrade type; UpgradeIncrease is what raises it.
        /// </summary>
        public int UpgradeArray(UpgradeType type)
        { return upgradeArray[(int)type]; }
        /// <summary>
        /// Keeps the modes flagged as planning modes in list order; a mode flagged both ways
        /// appears here and in actionmodes.
        /// </summary>
        public ControlMode[] planningmodes
        {
            get
            {
                List<ControlMode> list = new List<ControlMode>();
                for (int i = 0; i < controlModes.Count; i++)
                {
                    if(controlModes[i].isPlanningMode)
                        list.Add(controlModes[i]);
                }
                return list.ToArray();
            }
        }
        public ControlMode[] actionmodes
        {
            get
            {
                List<ControlMode> list = new List<ControlMode>();
                for (int i = 0; i < controlModes.Count; i++)
                {
                    if (controlModes[i].isActionMode)
                        list.Add(controlModes[i]);
                }
                return list.ToArray();
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Modifiers are set first because PopulateGoodiePool below reads them for the hot-start
        /// and triplets flags. A new campaign starts with a single HeliMode, which sits at index 0,
        /// the position SetUnitAvailability always fields.
        /// </summary>
        public Player(bool[] gamemods)
        {
            SetGameModifiers(gamemods);

            controlModes = new List<ControlMode>();
            controlModes.Add(new HeliMode());
            // The name must exist before BaseConstructor runs, since it gives the name to the
            // starting zeppelin.
            zeppelinName = Assets.screenManager.namegenerator.GenerateZeppelinName();
            BaseConstructor();

            // Pages unlocked from the start; AddZedpediaPage adds more later.
            zedpedia_unlocks = new List<string>();
            zedpedia_unlocks.Add("zedpedia");
            zedpedia_unlocks.Add("mercenaries");
            zedpedia_unlocks.Add("research");
            zedpedia_unlocks.Add("history");
            zedpedia_unlocks.Add("his_references");

            milestoneArray = new bool[Constants.MAXMILESTONES];
            // Null when the hot-start modifier is set; the goodie methods below each check for
            // that.
            goodiePool = PopulateGoodiePool();
            tutorialArray = new bool[Constants.MAXTUTORIALS];
            upgradeArray = new int[Constants.MAXUPGRADES];
            campaignLog = String.Empty;
        }
        /// <summary>
        /// Shared by both constructors: creates the zeppelin list with one AssaultZeppelin named
        /// from zeppelinName, plus the empty upgrade alert list. Callers must set zeppelinName
        /// beforehand.
        /// </summary>
        private void BaseConstructor()
        {
            zeppelins = new List<Zeppelin>();
            Zeppelin zeppelin = new AssaultZeppelin();
            zeppelin.SetName(zeppelinName);
            zeppelins.Add(zeppelin);
            newUpgradeAlert = new List<UpgradeType>();
        }
        #endregion

        #region Constructor (used when campaign state is loaded)
        /// <summary>
        /// Rebuilds a saved player. SerializationInfo looks values up by key, so read order only
        /// matters where one step uses another's result, as with zeppelinName before
        /// BaseConstructor. GetValue throws for an absent key, which is why the optional card keys
        /// are checked with HasEntry.
        /// </summary>
        public Player(SerializationInfo info, StreamingContext ctxt)
        {
            upgradeArray = (int[])info.GetValue("upgradeArray", typeof(int[]));
            tutorialArray = (bool[])info.GetValue("tutorialArray", typeof(bool[]));
            gameModifiers = (bool[])info.GetValue("gameModifiers", typeof(bool[]));
            maxVictoryPoints = (int)info.GetValue("maxVictoryPoints", typeof(int));
            zeppelinName = (string)info.GetValue("zeppelinName", typeof(string));
            BaseConstructor();
            timeScale = (float)info.GetValue("timeScale", typeof(float));
            milestoneArray = (bool[])info.GetValue("milestoneArray", typeof(bool[]));
            

            // Modes were saved by type name; each name is matched to a fresh instance, and names
            // that match nothing are reported through Helpers.ErrorReport and skipped.
            string[] tempControlModes = (string[])info.GetValue("controlmodes", typeof(string[]));
            controlModes = new List<ControlMode>();
            for (int i = 0; i < tempControlModes.Length; i++)
            {
                ControlMode contMode = GetControlmodeViaName(tempControlModes[i]);
                if (contMode == null)
                {
                    string msg = String.Format("Save/load error - problem loading mercenary: {0}", tempControlModes[i]);
                    Helpers.ErrorReport(msg);
                }
                else
                {
                    controlModes.Add(contMode);
                }
            }

            // The arrays that follow were written in controlModes order, so entry i belongs to the
            // mode restored from the i-th name.
            string[] tempSquadNames = (string[])info.GetValue("squadnames", typeof(string[]));
            for (int i = 0; i < controlModes.Count; i++)
            {
                controlModes[i].SetSquadName(tempSquadNames[i]);
            }
            int[] tempMissionCounts = (int[])info.GetValue("missionCounts", typeof(int[]));
            for (int i = 0; i < controlModes.Count; i++)
            {
                controlModes[i].SetMissionCount(tempMissionCounts[i]);
            }
            // Jagged array: row i holds the CurrentLevel of each of mode i's Upgradeables,
            // restored slot by slot through SetUpgradeablePoints.
            int[][] tempUpgradeables = (int[][])info.GetValue("upgradeables", typeof(int[][]));
            for (int i = 0; i < controlModes.Count; i++)
            {
                for (int j = 0; j < tempUpgradeables[i].Length; j++)
                {
                    int curLevel = tempUpgradeables[i][j];
                    controlModes[i].SetUpgradeablePoints(j, curLevel);
                }
            }
            bool[] tempMercavailability = (bool[])info.GetValue("mercavailability", typeof(bool[]));
            for (int i = 0; i < controlModes.Count; i++)
            {
                controlModes[i].SetAvailable(tempMercavailability[i]);
            }
            int[] tempXP = (int[])info.GetValue("xp", typeof(int[]));
            for (int i = 0; i < controlModes.Count; i++)
            {
                controlModes[i].SetXP(tempXP[i]);
            }
            // Modes that are not PlacementMode were saved with 0 here and are skipped on read.
            int[] tempPlacementCounts = (int[])info.GetValue("placementcounts", typeof(int[]));
            for (int i = 0; i < controlModes.Count; i++)
            {
                if (controlModes[i] is PlacementMode)
                    ((PlacementMode)controlModes[i]).BaseCount = tempPlacementCounts[i];
            }

            string[] tempStrings = (string[])info.GetValue("zedpedia_unlocks", typeof(string[]));
            zedpedia_unlocks = new List<string>();
            for (int i = 0; i < tempStrings.Length; i++)
            {
                zedpedia_unlocks.Add(tempStrings[i]);
            }
            campaignLog = (string)info.GetValue("campaignLog", typeof(string));
            humanScore = (int)info.GetValue("humanScore", typeof(int));
            zombieScore = (int)info.GetValue("zombieScore", typeof(int));
            missionCount = (int)info.GetValue("missionCount", typeof(int));
            name = (string)info.GetValue("name", typeof(string));
            scientists = (int)info.GetValue("scientists", typeof(int));
            // All four supply values start equal, so Update has nothing to animate right after
            // loading.
            supplies = startSupply = targetSupply = displaySupplies = (int)info.GetValue("supplies", typeof(int));

            goodiePool = new List<Goodie>();
            string[] tempGoodies = (string[])info.GetValue("goodiePool", typeof(string[]));
            // GetObjectData always writes an array here, possibly empty; a goodie name that
            // matches nothing is reported on the in-game console rather than through ErrorReport,
            // and is skipped.
            if (tempGoodies != null)
            {
                for (int i = 0; i < tempGoodies.Length; i++)
                {
                    Goodie good = GetGoodieViaName(tempGoodies[i]);
                    if (good == null)
                    {
                        string msg = String.Format("Save/load error - problem loading goodie pool: {0}", tempGoodies[i]);
                        Assets.screenManager.console.AddMessage(msg);
                    }
                    else
                    {
                        goodiePool.Add(good);
                    }
                }
            }

            // Saves made while cards was null have no cards, cardIndex or activeCard keys, so all
            // three are read only when the cards key exists; otherwise cards stays null.
            if (HasEntry(info, "cards"))
            {
                string[] tempCards = (string[])info.GetValue("cards", typeof(string[]));
                cards = new Card[tempCards.Length];
                for (int i = 0; i < cards.Length; i++)
                {
                    cards[i] = GetCardViaName(tempCards[i]);
                }
                cardIndex = (int)info.GetValue("cardIndex", typeof(int));
                string actCard = (string)info.GetValue("activeCard", typeof(string));
                SetActiveCard(GetCardViaName(actCard));
            }
        }
        /// <summary>
        /// Scans the stored entries one by one, comparing names exactly and case-sensitively.
        /// </summary>
        private static bool HasEntry(SerializationInfo info, string key)
        {
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name == key)
                    return true;
            }
            return false;
        }
        #endregion

        #region Misc Events
        /// <summary>
        /// Milestones are indexed by the integer value of MilestoneTypes into milestoneArray, which
        /// the new-game constructor sizes to MAXMILESTONES.
        /// </summary>
        public void SetMilestone(MilestoneTypes milestone, bool value)
        {
            milestoneArray[(int)milestone] = value;
        }
        public bool[] milestoneArray;
        public bool MilestoneFlag(MilestoneTypes milestone)
        {
            return milestoneArray[(int)milestone];
        }
        public void SetVictoryPoints(int value)
        {
            maxVictoryPoints = value;
        }
        public List<UpgradeType> newUpgradeAlert;
        #endregion

        #region ISerializable Members
        /// <summary>
        /// Writes the plain fields first, then flattens controlModes into parallel arrays by mode
        /// position, then goodies and cards as type names. The loading constructor reads the same
        /// keys, and the type names only resolve if they match the lists in the Name Finders
        /// region.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("upgradeArray", upgradeArray);
            info.AddValue("tutorialArray", tutorialArray);
            info.AddValue("gameModifiers", gameModifiers);
            info.AddValue("maxVictoryPoints", maxVictoryPoints);
            info.AddValue("zeppelinName", zeppelinName);
            info.AddValue("timeScale", timeScale);
            info.AddValue("milestoneArray", milestoneArray);

            // The type name, not SquadName, identifies the mode class on load via
            // GetControlmodeViaName.
            string[] tempControlModes = new string[controlmodes.Length];
            for (int i = 0; i < tempControlModes.Length; i++)
            {
                tempControlModes[i] = controlModes[i].GetType().Name;
            }
            info.AddValue("controlmodes", tempControlModes);

            string[] tempSquadNames = new string[controlmodes.Length];
            for (int i = 0; i < tempSquadNames.Length; i++)
            {
                tempSquadNames[i] = controlmodes[i].SquadName;
            }
            info.AddValue("squadnames", tempSquadNames);

            int[] tempMissionCounts = new int[controlmodes.Length];
            for (int i = 0; i < tempMissionCounts.Length; i++)
            {
                tempMissionCounts[i] = controlmodes[i].MissionCount;
            }
            info.AddValue("missionCounts", tempMissionCounts);
            bool[] tempMercavailability = new bool[controlmodes.Length];
            for (int i = 0; i < tempMercavailability.Length; i++)
            {
                tempMercavailability[i] = controlmodes[i].IsAvailable;
            }
            info.AddValue("mercavailability", tempMercavailability);
            int[] tempXP = new int[controlmodes.Length];
            for (int i = 0; i < tempXP.Length; i++)
            {
                tempXP[i] = controlmodes[i].Xp;
            }
            info.AddValue("xp", tempXP);
            // Squads that place mines, charges or walls keep their count; other modes write 0.
            int[] tempPlacementCounts = new int[controlmodes.Length];
            for (int i = 0; i < tempPlacementCounts.Length; i++)
            {
                if (controlmodes[i] is PlacementMode)
                    tempPlacementCounts[i] = ((PlacementMode)controlmodes[i]).BaseCount;
            }
            info.AddValue("placementcounts", tempPlacementCounts);

            // One row per mode, sized to that mode's own Upgradeables count, so modes with
            // different numbers of upgrades each keep their full set of levels.
            int[][] tempUpgradeables = new int[controlmodes.Length][];
            for (int i = 0; i < tempUpgradeables.Length; i++)
            {
                tempUpgradeables[i] = new int[controlmodes[i].Upgradeables.Length];
                for (int j = 0; j < tempUpgradeables[i].Length; j++)
                {
                    tempUpgradeables[i][j] = controlmodes[i].Upgradeables[j].CurrentLevel;
                }
            }
            info.AddValue("upgradeables", tempUpgradeables);

            info.AddValue("zedpedia_unlocks", zedpedia_unlocks.ToArray());
            info.AddValue("campaignLog", campaignLog);
            info.AddValue("humanScore", humanScore);
            info.AddValue("zombieScore", zombieScore);
            info.AddValue("missionCount", missionCount);
            info.AddValue("name", name);
            info.AddValue("scientists", scientists);
            info.AddValue("supplies", supplies);

            // A null pool, as after a hot start, is saved as an empty array, so it loads back as
            // an empty list rather than null.
            string[] tempGoodies;
            if (goodiePool != null)
            {
                tempGoodies = new string[goodiePool.Count];
                for (int i = 0; i < tempGoodies.Length; i++)
                {
                    tempGoodies[i] = goodiePool[i].GetType().Name;
                }
            }
            else
            {
                tempGoodies = new string[0];
            }
            info.AddValue("goodiePool", tempGoodies);

            // Card keys are written only when a deck exists; the loader checks for the cards key
            // before reading any of the three.
            if (cards != null)
            {
                string[] tempCards = new string[cards.Length];
                for (int i = 0; i < tempCards.Length; i++)
                {
                    tempCards[i] = cards[i].GetType().Name;
                }
                info.AddValue("cards", tempCards);
                info.AddValue("cardIndex", cardIndex);
                info.AddValue("activeCard", activeCard.GetType().Name);
            }
        }
        #endregion

        #region Name Finders
        /// <summary>
        /// Builds one fresh instance of every card type on each call and returns the one whose type
        /// name equals modeName ignoring case; for example "ev_swarm" gives a new EV_Swarm. A name
        /// that matches none yields a new EV_Salad, so a loaded deck gets no null entries from this
        /// method.
        /// </summary>
        private Card GetCardViaName(string modeName)
        {
            // An array of all possible card types the player can have
            Card[] possibleLoadables = new Card[] 
            { 
                new EV_Aurora(),
                new EV_Malfunction(),
                new EV_SuperArty(),
                new EV_Virulent(),
                new EV_Petroleum(),
                new EV_Salad(),
                new EV_MidnightSun(),
                new EV_SlowZombies(),
                new EV_FastZombies(),
                new EV_Swarm(),
                new EV_LlamaBomb(),
                new EV_SuperFastZombies()
            };

            // Reference array and return the item with a matching name
            for (int i = 0; i < possibleLoadables.Length; i++)
            {
                string iname = possibleLoadables[i].GetType().Name;
                if (String.Compare(iname, modeName, true) == 0)
                {
                    return possibleLoadables[i];
                }
            }

            // Far return
            return new EV_Salad();
        }
        /// <summary>
        /// Uses the same case-insensitive type-name match over fresh instances of the eight mode
        /// types, but returns null for an unknown name so the loader can report and drop it. Each
        /// call returns a new object in its default state, and the loader then applies the saved
        /// values.
        /// </summary>
        private ControlMode GetControlmodeViaName(string modeName)
        {
            // An array of all possible controlmode types the player can have
            ControlMode[] possibleLoadables = new ControlMode[] 
            { 
                new HeliMode(), 
                new DynamiteMode(), 
                new LandmineMode(), 
                new BombMode(),
                new NectarMode(),
                new BarricadeMode(),
                new InfantryMode(),
                new SniperMode()
            };

            // Reference array and return the item with a matching name
            for (int i = 0; i < possibleLoadables.Length; i++)
            {
                string iname = possibleLoadables[i].GetType().Name;
                if (String.Compare(iname, modeName, true) == 0)
                {
                    return possibleLoadables[i];
                }
            }

            // Far return
            return null;
        }
        /// <summary>
        /// Same lookup for the eight goodie types, returning null for an unknown name; the loader
        /// reports such names on the console and skips them.
        /// </summary>
        private Goodie GetGoodieViaName(string modeName)
        {
            // An array of all possible goodie types the player can have
            Goodie[] possibleLoadables = new Goodie[] 
            { 
                new GdBarricade(),
                new GdBomb(),
                new GdDynamite(),
                new GdHeli(),
                new GdInfantry(),
                new GdLandmine(),
                new GdNectar(),
                new GdSnipers()
            };

            // Reference array and return the item with a matching name
            for (int i = 0; i < possibleLoadables.Length; i++)
            {
                string iname = possibleLoadables[i].GetType().Name;
                if (String.Compare(iname, modeName, true) == 0)
                {
                    return possibleLoadables[i];
                }
            }

            // Far return
            return null;
        }
        /// <summary>
        /// True when a and b are equal ignoring case.
        /// </summary>
        private bool StrCompare(string a, string b)
        {
            if (String.Compare(a, b, true) == 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Plan - Upgrade Related
        /// <summary>
        /// Raises the level by one only while it is below the last index of associatedArray, so the
        /// level stays usable as an index into that array. With a four-entry array, levels go 0, 1,
        /// 2, 3, and further calls leave it at 3.
        /// </summary>
        public void UpgradeIncrease(UpgradeType type, int[] associatedArray)
        {
            if (upgradeArray[(int)type] < (associatedArray.Length - 1))
                upgradeArray[(int)type]++;
        }
        #endregion

        #region Mission High Level
        /// <summary>
        /// Appends the text as given with no separator; callers supply their own line breaks, as
        /// VictoryEndGame does.
        /// </summary>
        public void AddLog(string textToAdd)
        {
            string fulltext = campaignLog;
            fulltext += textToAdd;
            campaignLog = fulltext;
        }
        public void SetActiveCard(Card card)
        {
            activeCard = card;
        }
        /// <summary>
        /// Reapplies zeppelinName to every zeppelin, and returns quietly if the list was never
        /// created.
        /// </summary>
        public void LoadPlayerData()
        {
            if (zeppelins == null)
                return;

            for (int i = 0; i < zeppelins.Count; i++)
            {
                zeppelins[i].SetName(zeppelinName);
            }
        }
        public void AddHumanScore(int amount)
        {
            humanScore += amount;
        }
        public void AddZombieScore(int amount)
        {
            zombieScore += amount;
        }

        /// <summary>
        /// False for a null pool (hot start) or an empty one.
        /// </summary>
        public bool IsGoodieAvailable()
        {
            if (goodiePool == null)
            {
                return false;
            }
            else if (goodiePool.Count <= 0)
            {
                return false;
            }
            return true;
        }
        public int GetGoodieAmount()
        {
            if (goodiePool == null)
            {
                return 0;
            }
            return goodiePool.Count;
        }
        /// <summary>
        /// Takes from the front of the pool and removes that entry. The randomness comes from
        /// PopulateGoodiePool having shuffled the pool beforehand. Outside the demo, the first draw
        /// from a freshly built pool is the offensive goodie that GuaranteeOffensiveMerc moved to
        /// index 0.
        /// </summary>
        public Goodie GetRandomGoodie()
        {
            if (goodiePool == null)
            {
                return null;
            }
            else if (goodiePool.Count <= 0)
            {
                return null;
            }
            Goodie good = goodiePool[0];
            goodiePool.RemoveAt(0);
            return good;
        }
        /// <summary>
        /// Also turns a null pool into an empty list, so later checks see an empty pool rather than
        /// null.
        /// </summary>
        public void ClearGoodiePool()
        {
            if (goodiePool == null)
            {
                goodiePool = new List<Goodie>();
                return;
            }
            goodiePool.Clear();
        }
        /// <summary>
        /// Hot start gives no pool at all (null). The demo gets three fixed goodies in a fixed
        /// order, unshuffled. Otherwise the full pool from GenerateMercPool is shuffled by
        /// repeatedly moving a random element into a new list, and then one offensive goodie is
        /// swapped to the front.
        /// </summary>
        private List<Goodie> PopulateGoodiePool()
        {
            if (Helpers.GameFlag(CampaignModifier.hotStart, gameModifiers))
            {
                return null;
            }
            #region Demo
            List<Goodie> list = new List<Goodie>();
            if (Helpers.isDemo)
            {
                list.Add(new GdBomb());
                list.Add(new GdInfantry());
                list.Add(new GdDynamite());
                return list;
            }
            #endregion
            list = GenerateMercPool();
            List<Goodie> newList = new List<Goodie>();
            while (list.Count > 0)
            {
                int rand = Helpers.RandInt(0, list.Count);
                newList.Add(list[rand]);
                list.RemoveAt(rand);
            }
            newList = GuaranteeOffensiveMerc(newList);
            return newList;
        }
        /// <summary>
        /// Adds each of the seven goodie types, in a fixed order, as many times as its Constants
        /// value says. With the triplets modifier every type gets exactly three, 21 goodies in all.
        /// The result is unshuffled; PopulateGoodiePool does the shuffling.
        /// </summary>
        public List<Goodie> GenerateMercPool()
        {
            List<Goodie> list = new List<Goodie>();
            #region Standard
            bool isTriplets = Helpers.GameFlag(CampaignModifier.triplets, GameModifiers);
            int artilleryMax = isTriplets ? 3 : Constants.MERCS_AMT_ARTILLERY;
            for (int i = 0; i < artilleryMax;i++)
            {
                list.Add(new GdBomb());
            }
            int infantryMax = isTriplets ? 3 : Constants.MERCS_AMT_INFANTRY;
            for (int i = 0; i < infantryMax; i++)
            {
                list.Add(new GdInfantry());
            }
            int landmineMax = isTriplets ? 3 : Constants.MERCS_AMT_LANDMINE;
            for (int i = 0; i < landmineMax; i++)
            {
                list.Add(new GdLandmine());
            }
            int sniperMax = isTriplets ? 3 : Constants.MERCS_AMT_SNIPERS;
            for (int i = 0; i < sniperMax; i++)
            {
                list.Add(new GdSnipers());
            }
            int dynamiteMax = isTriplets ? 3 : Constants.MERCS_AMT_DYNAMITE;
            for (int i = 0; i < dynamiteMax; i++)
            {
                list.Add(new GdDynamite());
            }
            int barricadeMax = isTriplets ? 3 : Constants.MERCS_AMT_BARRICADE;
            for (int i = 0; i < barricadeMax; i++)
            {
                list.Add(new GdBarricade());
            }
            int nectarMax = isTriplets ? 3 : Constants.MERCS_AMT_NECTAR;
            for (int i = 0; i < nectarMax; i++)
            {
                list.Add(new GdNectar());
            }
            #endregion
            return list;
        }
        private int GetAvailableUnits()
        {
            int count = 0;
            for (int i = 0; i < controlmodes.Length; i++)
            {
                if (controlmodes[i].IsAvailable)
                    count++;
            }
            return count;
        }
        /// <summary>
        /// Decides whether the chooser modifier should reset the lineup: yes before the first
        /// mission, when no mode is available, or when fewer than the unit max are available. When
        /// more than the max are available, it switches modes off from the end of the list
        /// backward, recounting after each, until the count is within the max, and answers false;
        /// an exact match also answers false. Example: with max 3 and modes 0 to 5 all available,
        /// modes 5, 4 and 3 go off and 0 to 2 stay.
        /// </summary>
        public bool ShouldRandomizeChooserMercs()
        {
            if (missionCount <= 0)
            {
                return true;
            }
            int available = GetAvailableUnits();
            int max = GetUnitMax();
            if (available <= 0)
            {
                return true;
            }
            else if (available > max)
            {
                for (int i = controlmodes.Length - 1; i >= 0; i--)
                {
                    controlmodes[i].SetAvailable(false);
                    if (GetAvailableUnits() <= max)
                        return false;
                }
                return false;
            }
            else if (available < max)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// MERCS_MAX normally, MERCS_MAX_PLUS once the VM_Cabin milestone is set; the partyWagon
        /// modifier overrides both with PARTYWAGON_MERCS.
        /// </summary>
        private int GetUnitMax()
        {
            int maxUnits = !MilestoneFlag(MilestoneTypes.VM_Cabin) ? Constants.MERCS_MAX : Constants.MERCS_MAX_PLUS;
            if (Helpers.GameFlag(CampaignModifier.partyWagon, gameModifiers))
            {
                maxUnits = Constants.PARTYWAGON_MERCS;
            }
            return maxUnits;
        }
        /// <summary>
        /// Sets each mode's IsAvailable for the coming mission, and activeCard must already be set
        /// because it is read first. The SuperArty card leaves only mode 0 available. With the
        /// chooser modifier the lineup changes only when ShouldRandomizeChooserMercs says so, and
        /// then the first maxUnits modes in list order are enabled. Without it, all modes are
        /// fielded if they fit; otherwise the benching selection below runs.
        /// </summary>
        public void SetUnitAvailability()
        {
            if (activeCard.SuperArty)
            {
                for (int i = 0; i < controlmodes.Length; i++)
                {
                    controlmodes[i].SetAvailable(false);
                }
                controlmodes[0].SetAvailable(true);
                return;
            }

            int maxUnits = GetUnitMax();
            if (Helpers.GameFlag(CampaignModifier.chooser, gameModifiers))
            {
                if (ShouldRandomizeChooserMercs())
                {
                    for (int i = 0; i < controlmodes.Length; i++)
                    {
                        controlmodes[i].SetAvailable(false);
                    }
                    for (int i = 0; i < controlmodes.Length; i++)
                    {
                        // Picks by list position, so after a reset the earliest-added modes are
                        // the ones fielded.
                        if (i < maxUnits)
                            controlmodes[i].SetAvailable(true);
                        else
                            controlmodes[i].SetAvailable(false);
                    }
                }
            }
            else // if no chooser is applied to the campaign modifiers
            {
                #region no chooser, no benching
                // When every mode fits there is no bench, and bench times are left untouched.
                if (controlmodes.Length <= maxUnits)
                {
                    for (int i = 0; i < controlmodes.Length; i++)
                    {
                        controlmodes[i].SetAvailable(true);
                    }
                    return;
                }
                #endregion

                #region no chooser, is benching
                // Benching path: start with nothing available and collect the chosen mode indices
                // in availablePointers.
                for (int i = 0; i < controlmodes.Length; i++)
                {
                    controlmodes[i].SetAvailable(false);
                }

                // Generate list of ints to grab our selections
                List<int> modeIndices = new List<int>();
                for (int i = 0; i < controlmodes.Length; i++)
                {
                    modeIndices.Add(i);
                }

                // Setup list of pointers for merc usage
                List<int> availablePointers = new List<int>();

                // The first mode will ALWAYS be picked.
                availablePointers.Add(0);
                modeIndices.RemoveAt(0); // indice 0 is also removed

                // Next, shuffle the remaining mercs
                modeIndices = ShuffleMercs(modeIndices);

                // Make sure one of the 
                // offensive mercs gets chosen.
                if (availablePointers.Count < maxUnits)
                {
                    // Only with the combatant modifier: one offensive mode, picked at random from
                    // the shuffled remainder, is taken before anything else, so the lineup
                    // includes at least one when any exists.
                    if (Helpers.GameFlag(CampaignModifier.combatant, gameModifiers))
                    {
                        // This overload returns a mode index, that is a value from modeIndices and
                        // not a position, hence the Remove by value two lines down.
                        int offensiveCandidateIndex = GuaranteeOffensiveMerc(modeIndices);
                        if (offensiveCandidateIndex >= 0)
                        {
                            availablePointers.Add(offensiveCandidateIndex);
                            modeIndices.Remove(offensiveCandidateIndex);
                        }
                    }
                }

                #region Bench kick in logic
                // Walking the shuffled remainder from the end, any mode benched for two or more
                // selections in a row is forced in, until the lineup is full. Modes added through
                // AddMercBase start with BenchTime 999, so they are picked at the next selection
                // as long as there is room.
                for (int i = modeIndices.Count - 1; i >= 0; i--)
                {
                    if (availablePointers.Count >= maxUnits)
                        break;
                    int modeIndice = modeIndices[i];
                    int benchTime = controlmodes[modeIndice].BenchTime;
                    if (benchTime < 2)
                        continue;
                    availablePointers.Add(modeIndices[i]);
                    // Because the loop runs backward, RemoveAt(i) only shifts entries already
                    // visited.
                    modeIndices.RemoveAt(i);
                }
                #endregion

                // Remaining slots are filled with random picks from what is left, and each pick is
                // removed so no mode is chosen twice. This path runs only when there are more
                // modes than maxUnits, so enough remain to fill every slot.
                for (int i = 0; i < maxUnits; i++)
                {
                    if (availablePointers.Count >= maxUnits)
                        break;
                    // Choose random mode from the bunch
                    int randomMode = Helpers.RandInt(0, modeIndices.Count);
                    availablePointers.Add(modeIndices[randomMode]);
                    modeIndices.RemoveAt(randomMode);
                }
                for (int i = 0; i < availablePointers.Count; i++)
                {
                    controlmodes[availablePointers[i]].SetAvailable(true);
                }
                // Bench time counts the selections in a row a mode has sat out: it resets to 0
                // when the mode is fielded and goes up by one otherwise. Example: a mode left out
                // twice reaches 2 and is forced in by the kick-in loop next time.
                for (int i = 0; i < controlmodes.Length; i++)
                {
                    if (controlmodes[i].IsAvailable)
                        controlmodes[i].BenchTime = 0;
                    else
                        controlmodes[i].BenchTime++;
                }
                #endregion
            }
        }
        /// <summary>
        /// Returns -1 when no offensive names are configured or none of the entries in baseList
        /// match; otherwise it returns a random matching mode index.
        /// </summary>
        private int GuaranteeOffensiveMerc(List<int> baseList)
        {
            string[] offensiveMercs = GetOffensiveMercList();
            if (offensiveMercs.Length <= 0)
                return -1;
            int[] candidates = GetOffensiveCandidates(baseList, offensiveMercs);
            if (candidates.Length <= 0)
                return -1;
            return candidates[Helpers.RandInt(0, candidates.Length)];
        }
        /// <summary>
        /// Compares each listed mode's Name with each offensive name ignoring case and collects the
        /// mode index values, not their list positions.
        /// </summary>
        private int[] GetOffensiveCandidates(List<int> baseList, string[] offensiveMercs)
        {
            List<int> candidates = new List<int>();
            for (int i = 0; i < baseList.Count; i++)
            {
                for (int j = 0; j < offensiveMercs.Length; j++)
                {
                    string merc = controlmodes[baseList[i]].Name;
                    if (String.Compare(merc, offensiveMercs[j], true) == 0)
                    {
                        candidates.Add(baseList[i]);
                    }
                }
            }
            return candidates.ToArray();
        }
        /// <summary>
        /// Moves one randomly chosen offensive goodie to position 0 by swapping it with whatever
        /// was there, so the first GetRandomGoodie call returns an offensive merc. If the pick is
        /// already at 0, or there is nothing to pick, the list comes back unchanged. The list is
        /// changed in place and also returned.
        /// </summary>
        private List<Goodie> GuaranteeOffensiveMerc(List<Goodie> baseList)
        {
            string[] offensiveMercs = GetOffensiveMercList();
            if (offensiveMercs.Length <= 0)
                return baseList;
            int[] candidates = GetOffensiveCandidates(baseList, offensiveMercs);
            if (candidates.Length <= 0)
                return baseList;

            int lowestCandidate = candidates[Helpers.RandInt(0, candidates.Length)];

            int goodie1 = 0;
            int goodie2 = lowestCandidate;
            if (goodie1 == goodie2)
                return baseList;

            Goodie swap = baseList[goodie1];
            baseList[goodie1] = baseList[goodie2];
            baseList[goodie2] = swap;
            return baseList;
        }
        /// <summary>
        /// Unlike the mode overload, this collects list positions, which the swap above needs.
        /// </summary>
        private int[] GetOffensiveCandidates(List<Goodie> baseList, string[] offensiveMercs)
        {
            List<int> candidates = new List<int>();
            for (int i = 0; i < baseList.Count; i++)
            {
                for (int j = 0; j < offensiveMercs.Length; j++)
                {
                    string merc = baseList[i].Name;
                    if (String.Compare(merc, offensiveMercs[j], true) == 0)
                    {
                        candidates.Add(i);
                    }
                }
            }
            return candidates.ToArray();
        }
        /// <summary>
        /// Collects the Resources name of each merc type whose MERCS_OFFENSIVE_ constant is above
        /// zero; these are the names compared against ControlMode.Name and Goodie.Name.
        /// </summary>
        private string[] GetOffensiveMercList()
        {
            List<string> list = new List<string>();
            if (Constants.MERCS_OFFENSIVE_ARTILLERY > 0)
            {
                list.Add(Resources.bombName);
            }
            if (Constants.MERCS_OFFENSIVE_BARRICADE > 0)
            {
                list.Add(Resources.barricadeName);
            }
            if (Constants.MERCS_OFFENSIVE_DYNAMITE > 0)
            {
                list.Add(Resources.dynamiteName);
            }
            if (Constants.MERCS_OFFENSIVE_INFANTRY > 0)
            {
                list.Add(Resources.infantryName);
            }
            if (Constants.MERCS_OFFENSIVE_LANDMINE > 0)
            {
                list.Add(Resources.landmine);
            }
            if (Constants.MERCS_OFFENSIVE_NECTAR > 0)
            {
                list.Add(Resources.nectarName);
            }
            if (Constants.MERCS_OFFENSIVE_SNIPERS > 0)
            {
                list.Add(Resources.sniperName);
            }
            return list.ToArray();
        }
        /// <summary>
        /// Empties baseList while building the shuffled copy, moving one random element at a time,
        /// so callers must use the returned list.
        /// </summary>
        private List<int> ShuffleMercs(List<int> baseList)
        {
            List<int> shuffledList = new List<int>();
            while (baseList.Count > 0)
            {
                int rand = Helpers.RandInt(0, baseList.Count);
                shuffledList.Add(baseList[rand]);
                baseList.RemoveAt(rand);
            }
            return shuffledList;
        }
        public void IncreaseMissionCount()
        {
            missionCount++;
        }

        public void AddMode(ControlMode mode)
        {
            controlModes.Add(mode);
        }
        /// <summary>
        /// Matches the exact runtime type, so a subclass of LandmineMode would not count.
        /// </summary>
        public bool HasLandmines()
        {
            for (int i = 0; i < controlModes.Count; i++)
            {
                if (controlModes[i].GetType() == typeof(LandmineMode))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Rejects only an exact, case-sensitive duplicate, whereas HasZedpediaPage compares
        /// ignoring case.
        /// </summary>
        public bool AddZedpediaPage(string name)
        {
            if (zedpedia_unlocks.Contains(name)) { return false; }
            zedpedia_unlocks.Add(name);
            return true;
        }
        public bool HasZedpediaPage(string entryName)
        {
            for (int i = 0; i < zedpedia_Pages.Length; i++)
            {
                if (String.Compare(zedpedia_Pages[i], entryName, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// A bench time of 999 meets the kick-in threshold of 2 in SetUnitAvailability, so a newly
        /// added squad is fielded at the next benching selection if there is room.
        /// </summary>
        public void AddMercBase(ControlMode mode)
        {
            mode.BenchTime = 999;
        }
        /// <summary>
        /// Keeps at most one NectarMode: if one exists the call does nothing and squadName is not
        /// applied.
        /// </summary>
        public void AddNectarBomb(string squadName)
        {
            for (int i = 0; i < controlModes.Count; i++)
            {
                if (controlModes[i].GetType() == typeof(NectarMode))
                {
                    return;
                }
            }
            ControlMode nectar = new NectarMode();
            nectar.SetSquadName(squadName);
            AddMercBase(nectar);
            controlModes.Add(nectar);
        }
        /// <summary>
        /// Always appends a new LandmineMode, even if one exists, and always returns true; the
        /// dynamite, barricade and bomb adders below work the same way.
        /// </summary>
        public bool AddLandmines(string squadName, int amount)
        {
            ControlMode landmine = new LandmineMode();
            landmine.SetSquadName(squadName);
            ((LandmineMode)landmine).AddMaxMines(amount);
            AddMercBase(landmine);
            controlModes.Add(landmine);
            return true;
        }
        /// <summary>
        /// Adds an InfantryMode without a squad name or the AddMercBase bench time, so it joins the
        /// normal bench rotation.
        /// </summary>
        public void AddInfantry()
        {
            controlModes.Add(new InfantryMode());
        }
        public void AddMaxBombs(int amount, string squadName)
        {
            ControlMode bomb = new BombMode();
            bomb.SetSquadName(squadName);
            ((BombMode)bomb).SetMaxBombs(amount);
            AddMercBase(bomb);
            controlModes.Add(bomb);
        }
        public bool AddMaxDynamite(int amount, string squadName)
        {
            ControlMode dynamite = new DynamiteMode();
            dynamite.SetSquadName(squadName);
            ((DynamiteMode)dynamite).AddMaxDynamite(amount);
            AddMercBase(dynamite);
            controlModes.Add(dynamite);
            return true;
        }
        public bool AddMaxBarricades(int amount, string squadName)
        {
            ControlMode barricade = new BarricadeMode();
            barricade.SetSquadName(squadName);
            ((BarricadeMode)barricade).AddMaxBarricade(amount);
            AddMercBase(barricade);
            controlModes.Add(barricade);
            return true;
        }
        /// <summary>
        /// Counts the territories that have artillery locations and a human owner, and uses that
        /// count as the bomb maximum; three such territories give SetMaxBombs(3) on the first
        /// BombMode. With none, bombs are left unchanged. With no BombMode yet, one is appended
        /// without a squad name or bench time.
        /// </summary>
        public void SetMaxBombs(GeoScape geoscape)
        {
            int amt = 0;
            for (int i = 0; i < geoscape.Territories.Length; i++)
            {
                if (geoscape.Territories[i].ArtyLocations != null)
                {
                    if (geoscape.Territories[i].Owner == Faction.human)
                        amt++;
                }
            }
            if (amt <= 0)
                return;
            for (int i = 0; i < controlModes.Count; i++)
            {
                if (controlModes[i].GetType() == typeof(BombMode))
                {
                    ((BombMode)controlModes[i]).SetMaxBombs(amt);
                    return;
                }
            }
            controlModes.Add(new BombMode());
            ((BombMode)controlModes[controlModes.Count - 1]).SetMaxBombs(amt);
        }
        #endregion

        #region Cards
        /// <summary>
        /// Does nothing when there is no deck. Otherwise it rebuilds the array with the card
        /// inserted at position cardIndex, moving the card there and those after it back by one. If
        /// cardIndex is outside 0..Length, List.Insert throws ArgumentOutOfRangeException, the
        /// empty catch absorbs it, and the deck is rebuilt unchanged.
        /// </summary>
        public void AddCardToDeck(Card cardToAdd)
        {
            if (cards == null || cards.Length <= 0)
                return;
            List<Card> allCards = new List<Card>();
            for (int i = 0; i < cards.Length; i++)
            {
                allCards.Add(cards[i]);
            }
            try
            {
                allCards.Insert(cardIndex, cardToAdd);
            }
            catch { }
            cards = allCards.ToArray();
        }
        /// <summary>
        /// Deals 11 cards from a shuffled pool, building a fresh pool whenever the current one runs
        /// out. Example: the full version without milestones has 9 cards, so the deck is those 9
        /// followed by the first 2 of a second shuffle, and the demo's 6-card pool gives 6 plus 5.
        /// A card type can therefore appear twice.
        /// </summary>
        public Card[] GenerateCards()
        {
            List<Card> unusedCards = new List<Card>();
            List<Card> usedCards = new List<Card>();

            for (int i = 0; i < 11; i++)
            {
                Card c = new Card();
                if (unusedCards == null || unusedCards.Count <= 0)
                {
                    unusedCards = PopulateCardPool();
                }
                c = unusedCards[0];
                unusedCards.RemoveAt(0);
                usedCards.Add(c);
            }
            return usedCards.ToArray();
        }
        /// <summary>
        /// Demo and full version share six cards, and the full version adds three more. Each of the
        /// two milestones adds two copies of its card, making those cards more likely to be drawn.
        /// The list is then shuffled by moving random elements into a new list.
        /// </summary>
        private List<Card> PopulateCardPool()
        {
            List<Card> list = new List<Card>();

            #region Demo
            if (Helpers.isDemo)
            {
                list.Add(new EV_Aurora());
                list.Add(new EV_Malfunction());
                list.Add(new EV_Virulent());
                list.Add(new EV_Salad());
                list.Add(new EV_FastZombies());
                list.Add(new EV_Swarm());
            }
            #endregion
            else
            {
                list.Add(new EV_Aurora());
                list.Add(new EV_Malfunction());
                list.Add(new EV_Virulent());
                list.Add(new EV_Salad());
                list.Add(new EV_FastZombies());
                list.Add(new EV_Swarm());
                list.Add(new EV_SlowZombies());
                list.Add(new EV_Petroleum());
                list.Add(new EV_MidnightSun());
            }
            if (MilestoneFlag(MilestoneTypes.VM_Elephantbird))
            {
                list.Add(new EV_SuperArty());
                list.Add(new EV_SuperArty());
            }
            if (MilestoneFlag(MilestoneTypes.VM_LlamaBomb))
            {
                list.Add(new EV_LlamaBomb());
                list.Add(new EV_LlamaBomb());
            }
            List<Card> newList = new List<Card>();
            while (list.Count > 0)
            {
                int rand = Helpers.RandInt(0, list.Count);
                newList.Add(list[rand]);
                list.RemoveAt(rand);
            }
            return newList;
        }
        #endregion

        #region Update & Misc Updates
        /// <summary>
        /// Indexed by CampaignModifier; Helpers.GameFlag is given this array to test a flag.
        /// </summary>
        bool[] gameModifiers;
        /// <summary>
        /// Advances the supply animation while supplyTransition is below 1, then recomputes the
        /// displayed supply by interpolating from startSupply toward targetSupply by
        /// supplyTransition. Once the transition stops advancing, the displayed value stays fixed
        /// until the next AddSupplies.
        /// </summary>
        public void Update(float elapsedTime)
        {
            if (supplyTransition < 1.0f)
            {
                supplyTransition = Helpers.Clamp(supplyTransition + Helpers.GetDelta(elapsedTime, SUPPLYTRANSITION));
            }
            displaySupplies = (int)Helpers.Lerp((float)startSupply, (float)targetSupply, supplyTransition);
        }
        public void AddScientists(int amountToAdd)
        {
            scientists += amountToAdd;
        }
        /// <summary>
        /// The real count changes at once; only the display animates. startSupply takes the value
        /// currently shown, so a second call mid-animation continues from where the counter is
        /// instead of jumping. Example: with 100 supplies fully shown, AddSupplies(50) sets start
        /// 100, target 150, restarts the transition, and supplies becomes 150 immediately.
        /// </summary>
        public void AddSupplies(int amount)
        {
            startSupply = (int)displaySupplies;
            targetSupply = supplies + amount;
            supplyTransition = 0.0f;

            supplies += amount;
        }
        /// <summary>
        /// Clamps to the allowed range, then rounds to one decimal, so 1.26 within range becomes
        /// 1.3; ChangeTimescale does the same for a relative step.
        /// </summary>
        public void SetTimescale(float amt)
        {
            timeScale = Helpers.Clamp(amt, Constants.TIMESCALE_MIN, Constants.TIMESCALE_MAX);
            timeScale = (float)Math.Round(timeScale, 1);
        }
        public void ChangeTimescale(float delta)
        {
            timeScale = Helpers.Clamp(timeScale + delta, Constants.TIMESCALE_MIN, Constants.TIMESCALE_MAX);
            timeScale = (float)Math.Round(timeScale, 1);
        }

        #endregion

        #region Game Endings
        /// <summary>
        /// Sound handle shared by the two end-sequence handlers: started in onDoneVictoryPopup and
        /// stopped in onDoneEndCine if still playing.
        /// </summary>
        SFML.Audio.Sound eisenhower;
        /// <summary>
        /// The winner is the side with the higher raw score, and a tie gives no winner. Only the
        /// shown and logged scores are capped at maxVictoryPoints, so a side can win while both
        /// display the cap: 6000 to 5500 with a cap of 5000 shows 5000 to 5000 yet counts as a
        /// human victory. Telemetry receives the uncapped scores, and a human win also marks the
        /// profile as having completed the campaign and saves it.
        /// </summary>
        public void VictoryEndGame()
        {
            Faction victorFaction;
            if (humanScore > zombieScore)
            {
                victorFaction = Faction.human;
            }
            else if (zombieScore > humanScore)
            {
                victorFaction = Faction.zombie;
            }
            else
            {
                victorFaction = Faction.none;
            }

            TelemetryManager.Endgame(missionCount,humanScore,zombieScore);
            #region End Popup.. for now
            string title;
            string msg;
            switch (victorFaction)
            {
                case Faction.human:
                    title = "CAMPAIGN VICTORY!";
                    msg = String.Format("You have averted the Zed apocalypse. Well done, {0}.", name);
                    Assets.screenManager.audiomanager.PlaySound("cheering");
                    Assets.screenManager.audiomanager.PlayMusic(MusicTypes.victory);
                    Constants.profileData.hasCompletedCampaign = true;
                    StorageManager.SaveProfile(Constants.profileData);
                    break;
                case Faction.zombie:
                    title = "CAMPAIGN DEFEAT!";
                    msg = String.Format("Zed has overcome our forces. Nuevos Aires is lost.\n\nYou dance the sarin jig tonight, {0}.", name);
                    Assets.screenManager.audiomanager.PlayMusic(MusicTypes.defeat);
                    Assets.screenManager.audiomanager.PlaySound("aww");
                    break;
                default:
                    title = "NO ONE WINS!";
                    msg = "So this is the way the world ends. Not with a bang, but a whimper.";
                    Assets.screenManager.audiomanager.PlayMusic(MusicTypes.defeat);
                    Assets.screenManager.audiomanager.PlaySound("aww");
                    break;
            }
            msg += String.Format("\n\nYour victory points: {0}\nZed victory points: {1}", Math.Min(humanScore,maxVictoryPoints), Math.Min(zombieScore,maxVictoryPoints));
            Popup endPopup = new Popup(title, msg);
            // The popup's done event carries the sequence on to onDoneVictoryPopup.
            endPopup.doneEvent += new EventHandler<EventArgs>(onDoneVictoryPopup);
            Assets.screenManager.AddScreen(endPopup);
            string logEntry = "\n\n----------------------------------\nOperation Atom Smasher summary\n";
            logEntry += String.Format("YOUR VICTORY POINTS: {0} / {1}\n", Math.Min(humanScore, maxVictoryPoints), maxVictoryPoints);
            logEntry += String.Format("ZED VICTORY POINTS: {0} / {1}\n", Math.Min(zombieScore, maxVictoryPoints), maxVictoryPoints);
            logEntry += String.Format("\n\n{0}", title);
            // The summary goes into the campaign log; the last handler in the chain opens a
            // LogScreen for this player.
            AddLog(logEntry);
            #endregion
        }
        /// <summary>
        /// Clears every screen, starts the closing sound at the options volume and shows the end
        /// comic, whose completion calls onDoneEndCine. Any exception while getting or playing the
        /// sound is swallowed, so the comic still appears.
        /// </summary>
        private void onDoneVictoryPopup(object sender, EventArgs e)
        {
            Assets.screenManager.KillAllScreens();
            #region Eisenhower cinematic
            try
            {
                eisenhower = Assets.screenManager.audiomanager.GetSound("eisenhower");
                eisenhower.Volume = (float)Constants.optionsData.soundVolume;
                eisenhower.Play();
            }
            catch { }
            #endregion
            ComicScreen endcine = new ComicScreen("end", new EventHandler<EventArgs>(onDoneEndCine));
            Assets.screenManager.AddScreen(endcine);
        }
        /// <summary>
        /// Stops the closing sound if it is still playing, then adds the title, credits and log
        /// screens in that order. If the sound was never obtained the field is null, and the catch
        /// absorbs the resulting exception.
        /// </summary>
        private void onDoneEndCine(object sender, EventArgs e)
        {
            try
            {
                if (eisenhower.Status == SoundStatus.Playing)
                    eisenhower.Stop();
            }
            catch { }
            Assets.screenManager.AddScreen(new TitleScreen());
            Assets.screenManager.AddScreen(new Credits());
            Helpers.ShowAtomDevZombie();
            Assets.screenManager.AddScreen(new LogScreen(this));
        }
        #endregion

        #region Declarations 2 (border boogaloo)
        /// <summary>
        /// Raw campaign scores, raised through AddHumanScore and AddZombieScore and compared
        /// uncapped in VictoryEndGame.
        /// </summary>
        int humanScore;
        int zombieScore;
        int scientists;
        /// <summary>
        /// startSupply and targetSupply are the endpoints of the supply counter animation;
        /// displaySupplies is the value shown, while supplies is the real amount.
        /// </summary>
        int startSupply;
        int targetSupply;
        int missionCount;
        int displaySupplies;

        List<string> zedpedia_unlocks;
        List<Zeppelin> zeppelins;
        /// <summary>
        /// Order matters here: SetUnitAvailability always fields index 0, and the saved per-mode
        /// arrays follow this order.
        /// </summary>
        List<ControlMode> controlModes;
        List<Goodie> goodiePool;
        /// <summary>
        /// Upgrade level per UpgradeType, sized to MAXUPGRADES for a new game.
        /// </summary>
        int[] upgradeArray;
        string campaignLog;

        bool[] tutorialArray;

        /// <summary>
        /// This class only assigns cards when loading a save or in AddCardToDeck, which inserts at
        /// cardIndex; GetObjectData writes all three card values only when cards is not null.
        /// </summary>
        public Card[] cards;
        public int cardIndex;
        public int missionAttempt;
        Card activeCard;
        #endregion
    }
}
