/*
 * Defines the level data that the level list is loaded from and saved to as XML. A LevelDesc holds
 * a level's size, rules, colours, help screen and scoring targets, plus a list of EnemyInstance
 * entries. Each EnemyInstance stores only an enemy name and resolves the full EnemyDesc through
 * the EnemyDescManager singleton whenever it is read, so that manager must be set up before the
 * property is used. LevelDescConverter is attached to all three classes so that a property grid
 * shows them as expandable entries.
 */
#region Using Statements
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Shared.Utils;
using Shared.Input;
using Shared.ResourceManagement;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Storage;
using System.ComponentModel;
#endregion

namespace SyrovioSetupInfo 
{
	/// <summary>
	/// Converter for the LevelDesc and the LevelHelpScreenDesc, which BTW are sort of similar. This will make them appear as having ToString
	/// overriden, that is, without the need to expand them, which is basically what we want in our menu
	/// </summary>
	public class LevelDescConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Reports that each of the three described types can be converted to, and hands every
		/// other destination, such as string, to ExpandableObjectConverter.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if(destinationType == typeof(LevelDesc) || destinationType == typeof(LevelHelpScreenDesc) || destinationType == typeof(EnemyInstance))
				return true;

			return base.CanConvertTo(context, destinationType);
		}
	}

	/// <summary>
	/// Describes an instance of an enemy (a reference to the descriptor and other attributes)
	/// </summary>
	[TypeConverter(typeof(LevelDescConverter))]
	[Description("Descriptor for Enemy Instances")]
	public class EnemyInstance
	{
		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to rebuild instances. EnemyName
		/// stays null until it is set.
		/// </summary>
		public EnemyInstance()
		{
		}

		public string EnemyName { get; set; }

		/// <summary>
		/// XmlIgnore means only EnemyName is saved. With no setter and a lookup on each read, the
		/// result follows whatever descriptor the manager holds under that name at the time.
		/// </summary>
		[XmlIgnore]
		public virtual EnemyDesc EnemyDesc
		{
			get { return EnemyDescManager.Instance.GetEnemy(EnemyName); }
		}

		public Vector2 InitialPos { get; set; }

		/// <summary>
		/// Stored as given, with no normalizing. The default level uses (1, 1), whose length is
		/// about 1.414.
		/// </summary>
		public Vector2 InitialDir { get; set; }
	}

	/// <summary>
	/// Level Help Screen Desc
	/// </summary>
	[Description("Level Help Screen Descriptor")]
	[TypeConverter(typeof(LevelDescConverter))]
	public class LevelHelpScreenDesc
	{
		/// <summary>
		/// The five text lines start as empty strings rather than null, and the help screen stays
		/// off until ShowHelpScreen is set.
		/// </summary>
		public LevelHelpScreenDesc()
		{
			ShowHelpScreen = false;
			Image = new TextureFilename();
			Line1 = "";
			Line2 = "";
			Line3 = "";
			Line4 = "";
			Line5 = "";
		}

		[Category("General")]
		[Description("Whether to actually show a help screen at the start of the level or not")]
		public bool ShowHelpScreen { get; set; }
		[Category("General")]
		[Description("The image that will show the help screen")]
		public TextureFilename Image { get; set; }
		[Category("Text")]
		[Description("Line 1 in the text description under the image (on the screen)")]
		public string Line1 { get; set; }
		[Category("Text")]
		[Description("Line 2 in the text description under the image (on the screen)")]
		public string Line2 { get; set; }
		[Category("Text")]
		[Description("Line 3 in the text description under the image (on the screen)")]
		public string Line3 { get; set; }
		[Category("Text")]
		[Description("Line 4 in the text description under the image (on the screen)")]
		public string Line4 { get; set; }
		[Category("Text")]
		[Description("Line 5 in the text description under the image (on the screen)")]
		public string Line5 { get; set; }
	}

	/// <summary>
	/// Describes a level
	/// </summary>
	[TypeConverter(typeof(LevelDescConverter))]
	[Description("Level Descriptor")]
	public class LevelDesc
	{
		/// <summary>
		/// The defaults give a 1000 by 560 canvas with no enemies and the player starting at (0,
		/// -240).
		/// </summary>
		public LevelDesc()
		{
			Name = "";
			// Position 0 counts as a game level, because LevelManager keeps positions of zero or
			// more in its game list and sorts all levels by this value.
			LevelPosition = 0;
			Width = 1000;
			Height = 560;
			Enemies = new List<EnemyInstance>();
			PlayerStartingPoint = new Vector2(0, -240);
			// These are fractions, not percents: 0.75 ends the level at three quarters covered,
			// and 0.15 spawns a power-up at 15 percent.
			PercentageCoveredToFinish = 0.75f;
			PercentageCoveredToSpawnPowerUp = 0.15f;
			DropFrequency = 1.5f;
			ShowDropsOutsideCoveredArea = false;
			DropEventDesc = new CharacterEventResponseDesc();
			PondName = "";
			MatrixName = "";
			CameraZoom = 1.0f;
			// The float Color constructor takes channels from 0 to 1, so 0.15 maps to about 38 of
			// 255. The mask's alpha of 0.5 gives it half weight.
			BackgroundColorTop = new Color(0.0f, 0.15f, 0.0f);
			BackgroundColorBottom = new Color(0.1f, 0.4f, 0.3f);
			UncoveredAreaMask = new Color(0, 0, 0.150f, 0.5f);
			BackgroundColor = new Color(0, 0.05f, 0.275f);
			HelpScreenDesc = new LevelHelpScreenDesc();
			// 120 seconds is a two-minute target. The score thresholds rise from 20000 for C
			// through 50000 for B to 100000 for A.
			TargetTime = 120;
			TargetScoreC = 20000;
			TargetScoreB = 50000;
			TargetScoreA = 100000;
		}

		[Category("General")]
		[Description("The name of the level")]
		public string Name { get; set; }
		/// <summary>
		/// When FrontendImageFilename is empty, LevelManager.LoadLevelImages builds the image name
		/// from this value, so position 3 loads Frontend/LeveLImages/Level_3. Negative positions
		/// get the missing-texture image instead.
		/// </summary>
		[Category("General")]
		[Description("The position where to present this level in the front end. If negative this level doesn't belong to the game (like test levels)")]
		public int LevelPosition { get; set; }
		[Category("General")]
		[Description("The filename of the image to use for the level in the frontend")]
		public string FrontendImageFilename { get; set; }
		/// <summary>
		/// LevelManager.LoadLevelImages fills this in at run time. XmlIgnore keeps the texture out
		/// of the saved file, and Browsable(false) keeps it out of the property grid.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public Texture2D FrontendImage { get; set; }
		[Category("Size")]
		[Description("The width of the canvas")]
		public int Width { get; set; }
		[Category("Size")]
		[Description("The height of the canvas")]
		public int Height { get; set; }
		/// <summary>
		/// Each entry refers to an enemy descriptor by name, so the entries depend on matching
		/// names in EnemyDescManager.
		/// </summary>
		[Category("Logic")]
		[Description("The list of enemies in the level")]
		public List<EnemyInstance> Enemies { get; set; }
		[Category("Logic"), Description("The point where the player starts (or where it will start looking for the nearest poitn on the canvas web)")]
		public Vector2 PlayerStartingPoint { get; set; }
		[Category("Logic")]
		[Description("The percetange of the level that needs to get covered for the level to finish")]
		public float PercentageCoveredToFinish { get; set; }
		[Category("Logic")]
		[Description("The percetange of the level that needs to get covered to spawn a power-up")]
		public float PercentageCoveredToSpawnPowerUp { get; set; }
		[Category("Background"), Description("How often does a \"drop\" fall onto the canvas (in secs)")]
		public float DropFrequency { get; set; }
		[Category("Background"), Description("Whether to show the drops that fall outside the covered area")]
		public bool ShowDropsOutsideCoveredArea { get; set; }
		[Category("Background"), Description("Response to apply to the drops that are generated every X seconds")]
		public CharacterEventResponseDesc DropEventDesc { get; set; }
		[Category("Render")]
		[Description("The name of the pond particle system for the level")]
		public string PondName { get; set; }
		[Description("The name of the matrix effects system for the level")]
		[Category("Render")]
		public string MatrixName { get; set; }
		[Description("The name of the matrix effects system for the level")]
		[Category("Render")]
		public float CameraZoom { get; set; }
		[Description("The color for the top of the background texture")]
		[Category("Render")]
		public Color BackgroundColorTop { get; set; }
		[Description("The color for the bottom of the background texture")]
		[Category("Render")]
		public Color BackgroundColorBottom { get; set; }
		[Category("Render")]
		[Description("The mask to apply to the uncovered area. The alpha part determines it's weight")]
		public Color UncoveredAreaMask { get; set; }
		[Description("The main background color for the scene. The one that will be behind the canvas")]
		[Category("Render")]
		public Color BackgroundColor { get; set; }
		[Description("Info on the help screen that may appear at the start of the level")]
		[Category("Help Screen")]
		public LevelHelpScreenDesc HelpScreenDesc { get; set; }
		[Description("The target time (in seconds) for the level")]
		[Category("Scoring")]
		public int TargetTime { get; set; }
		[Category("Scoring")]
		[Description("The target score for the level for a C score")]
		public int TargetScoreC { get; set; }
		[Category("Scoring")]
		[Description("The target score for the level for a B score")]
		public int TargetScoreB { get; set; }
		/// <summary>
		/// GameConstants.ConvertRatingToStars turns ratings A, B and C into three, two and one
		/// stars, and any other rating into none.
		/// </summary>
		[Category("Scoring")]
		[Description("The target score for the level for a A score")]
		public int TargetScoreA { get; set; }
	}
}
