namespace TalnoNo{
	/// <summary>
	/// Every member is static readonly rather than const, so each value is read at run time from
	/// this class and not copied into the code that uses it.
	/// </summary>
	public static class Resources{
		/// <summary>
		/// The version is a float, so 1.954 is held only approximately; printing it or comparing it
		/// for equality may not give back exactly 1.954.
		/// </summary>
		public static readonly float  version = 1.954f;
		public static readonly string gameTitle   = "Atom Zombie Smasher";

		//ScriptLibrary
		public static readonly string landmine         = "Landmines";

		/// <summary>
		/// Unit suffix appended after a number of seconds.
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

		/// <summary>
		/// Web links shown in the credits.
		/// </summary>
		public static readonly string VolcanicsSite = "http://itunes.apple.com/us/album/example-album/id000000000";
		public static readonly string BennySite     = "http://musician.example/band";
		public static readonly string TeltavelSite    = "http://studio.example";
	}
}
