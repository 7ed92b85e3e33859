/*
 * Holds the program's fixed display text, plus a version number, as static readonly fields on one
 * static class: unit labels, item names, experience labels, notification titles and bodies, links,
 * and campaign popup, event and help text. Some strings carry composite format placeholders, so
 * callers must fill them through string.Format before showing them.
 */
namespace TalnoNo{
	public static class Resources{
		/// <summary>
		/// Stored as a float, so 1.954f keeps only the nearest binary value; printing it with full
		/// precision or testing it for exact equality can show rounding digits.
		/// </summary>
		public static readonly float  version = 1.954f;
		public static readonly string gameTitle   = "Atom Zombie Smasher";

		//ScriptLibrary
		public static readonly string landmine         = "Landmines";

		/// <summary>
		/// Holds no leading space, so any gap between a number and this unit must come from the
		/// code that joins them.
		/// </summary>
		public static readonly string UNIT_SECONDS     = "sec";
		public static readonly string nectarName       = "Zed Bait";
		public static readonly string barricadeName    = "Barricade";
		public static readonly string dynamiteName     = "Dynamite";
		public static readonly string bombName         = "Artillery";
		public static readonly string sniperName       = "Snipers";
		public static readonly string bombReload       = "Reload";
		
		//Shipping Manifest
		public static readonly string doneName         = "DONE";
		public static readonly string heliAuto      = "Auto Pickup";
		public static readonly string infantryName     = "Infantry";
		public static readonly string heliName         = "Evac Heli";
		public static readonly string engineeringZeppelin    = "Engineering Zeppelin";
		public static readonly string assaultZeppelin        = "Combat Zeppelin";

		//Experience Points
		public static readonly string xpGeneric        = "XP earned";
		public static readonly string xpKills          = "XP earned (kills)";
		public static readonly string xpRescues        = "XP earned (rescues)";

		//Building placement occupied
		public static readonly string occupied1        = "Space is";
		public static readonly string occupied2        = "occupied";

		//Network functions
		public static readonly string networkproblemtitle  = "NETWORK PROBLEM";
		public static readonly string networkproblemtext   = "There was a problem accessing your network connection.";

		//No Mod selected notification
		public static readonly string nomodselecttitle = "NO MOD SELECTED";
		public static readonly string nomodselecttext  = "Left-click on a mod to select it.";

		//Notifications to player
		public static readonly string permatitle = "PERMADEATH";
		public static readonly string permatext  = "Permadeath mode is active. Mission restart not allowed.";

		public static readonly string VolcanicsSite = "http://itunes.apple.com/us/album/example-album/id000000000";
		public static readonly string BennySite     = "http://musician.example/band";
		public static readonly string TeltavelSite    = "http://studio.example";

		//Campaign popups, event cards and help lines
		public static readonly string popuptitle3  = "RESEARCH UNLOCKED";
		public static readonly string popuptext3   = "Your scientists can now research new weapons. Open the research lab to pick a project.";
		public static readonly string popuptitle16 = "TERRITORY RECAPTURED";
		/// <summary>
		/// Needs two format arguments; with ("North", 5) string.Format yields "North is back in
		/// human hands.", a blank line from the two newlines, then "Reward: 5 scientists.". Fewer
		/// than two arguments makes string.Format throw a FormatException.
		/// </summary>
		public static readonly string popuptext16  = "{0} is back in human hands.\n\nReward: {1} scientists.";
		public static readonly string popuptitle17 = "VICTORY!";
		public static readonly string popuptext17  = "Every territory is back in human hands. The zombie threat is over.";
		public static readonly string popuptitle20 = "THE ZOMBIES ARE WINNING";
		public static readonly string popuptext20  = "The zombie score is far ahead of yours. Retake territories to catch up.";
		public static readonly string popuptitle25 = "ELEPHANTBIRD READY";
		public static readonly string popuptext25  = "The Elephantbird has joined your forces. Call it in during a mission.";
		/// <summary>
		/// Each ticker name and description pair shares a number suffix, which is the only thing
		/// that links them.
		/// </summary>
		public static readonly string tickername34 = "Rainstorm";
		public static readonly string description34 = "Heavy rain slows the zombies down.";
		public static readonly string tickername41 = "Zombie Sprint";
		public static readonly string description41 = "The zombies are moving faster.";
		public static readonly string tickername42 = "Zombie Frenzy";
		public static readonly string description42 = "Fewer zombies, but they move much faster.";
		/// <summary>
		/// Takes one argument in {0}; any literal brace added here must be doubled.
		/// </summary>
		public static readonly string helptext9  = "{0}: rescue mission. Evacuate the citizens before the zombies reach them.";
		public static readonly string helptext15 = "{0}: scorched earth. Destroy every zombie in the city.";
		/// <summary>
		/// Has no placeholders, so it can be shown as is, without string.Format.
		/// </summary>
		public static readonly string helptext35 = "No citizens can be rescued in a scorched earth mission.";
	}
}
