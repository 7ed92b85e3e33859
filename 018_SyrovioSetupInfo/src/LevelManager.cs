using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Content;
using System.Xml.Serialization;
using Shared.Utils;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Diagnostics;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace SyrovioSetupInfo 
{
	/// <summary>
	/// Manager for the different levels
	/// </summary>
	public class LevelManager
	{
		public const string DefaultLevelsFilename = "Content/LevelsDesc.xml";

		/// <summary>
		/// The level list
		/// </summary>
		List<LevelDesc> levels;
		/// <summary>
		/// Subset of levels with LevelPosition &gt;= 0, in the same sorted order. It is only
		/// rebuilt by FillGameLevels, so adding or removing levels leaves it stale until that runs.
		/// </summary>
		List<LevelDesc> gameLevels;

		public LevelManager()
		{
		}

		private static LevelManager instance = null;
		public static LevelManager Instance
		{
			get 
			{
				// Only an assert; release builds return null before Create has been called.
				Debug.Assert(instance != null, "You need to initialize the singleton before using its instance!");
				return instance;
			}
		}

		/// <summary>
		/// The total number of levels
		/// </summary>
		public int TotalLevels
		{
			// Throws until LoadLevels or ListLevels has set the list.
			get { return levels.Count; }
		}

		/// <summary>
		/// The total number of levels that belong to the game
		/// </summary>
		public int TotalGameLevels
		{
			get { return gameLevels.Count; }
		}

		/// <summary>
		/// The list of level descriptions
		/// </summary>
		public ReadOnlyCollection<LevelDesc> Levels
		{
			// A new read-only wrapper on each call; it still shows later changes to the list
			// underneath.
			get { return new ReadOnlyCollection<LevelDesc>(levels); }
		}

		/// <summary>
		/// A collection of levels that belongs to the game
		/// </summary>
		public ReadOnlyCollection<LevelDesc> GameLevels
		{
			get { return new ReadOnlyCollection<LevelDesc>(gameLevels); }
		}

		/// <summary>
		/// The list of levels (only used for the editor, support for adding a level to the list can be added when we see it better)
		/// </summary>
		[XmlIgnore]
		public List<LevelDesc> ListLevels
		{
			get { return levels; }
			set { levels = value; }
		}

		/// <summary>
		/// Gets a level from the game. The position refers to the game position. The level will be null if the index is invalid. No exception will be thrown
		/// in this case!(it's just simpler, we don't have to check the number of levels in the consumer class)
		/// </summary>
		public LevelDesc GetGameLevel(int index)
		{
			// Index counts game positions only; out of range returns null, not an exception.
			if (index >= 0 && index < gameLevels.Count)
				return gameLevels[index];
			return null;
		}

		/// <summary>
		/// Gets a level desc by the name. Null is returned if no such level desc exists
		/// </summary>
		public LevelDesc GetLevel(string name)
		{
			foreach (LevelDesc e in levels)
			{
				// First match wins when two levels share a name.
				if (e.Name == name)
					return e;
			}

			return null;
		}

		/// <summary>
		/// Removes an level from the list by it's name
		/// </summary>
		public void RemoveLevel(string name)
		{
			// Search the level
			LevelDesc desc = GetLevel(name);

			// Found, remove!
			Debug.Assert(desc != null, "Theres no level with the name: "+name);
			if (desc != null)
				RemoveLevel(desc);
		}
		
		/// <summary>
		/// Removes a level from the list
		/// </summary>
		public void RemoveLevel(LevelDesc level)
		{
			// Only removes from levels; gameLevels keeps the level until FillGameLevels runs
			// again.
			levels.Remove(level);
		}

		/// <summary>
		/// Loads the list of levels
		/// </summary>
		public void LoadLevels()
		{
			LoadLevels(DefaultLevelsFilename);
		}

		/// <summary>
		/// Saves the list of levels
		/// </summary>
		public void SaveLevels()
		{
			SaveLevels(DefaultLevelsFilename);
		}

		/// <summary>
		/// Loads the list of levels
		/// </summary>
		public void LoadLevels(string filename)
		{
			// Get the path
			filename = Path.Combine(StorageContainer.TitleLocation, filename);

			// Aux vars
			levels = GenericIO<List<LevelDesc>>.Load(filename);
			// GenericIO returns null when the file is missing or cannot be read; an empty list is
			// used instead.
			if (levels == null)
				levels = new List<LevelDesc>();

			// Sort levels by position
			SortLevels();

			// Fill the list of game levels
			FillGameLevels();
		}

		/// <summary>
		/// Saves the list of levels
		/// </summary>
		public void SaveLevels(string filename)
		{
			// Sort levels by position
			SortLevels();

			// Aux vars
			GenericIO<List<LevelDesc>>.Save(levels, filename);
		}

		/// <summary>
		/// Loads all the level images
		/// </summary>
		public void LoadLevelImages(ContentManager content)
		{
			// Load missing image, will be used when an image
			// is missing
			Texture2D missingImage = content.Load<Texture2D>("Common/MissingTexture");

			// For all the levels
			foreach (LevelDesc level in levels)
			{
				// Declared outside the try so the log message can show the file that failed.
				string filename = "";

				try
				{
					// Load the level image if this is a game level
					if (level.LevelPosition >= 0)
					{
						// First see if a specific filename has been provided, and use it
						// Otherwise construct the filename from the position
						filename = level.FrontendImageFilename;
						if (String.IsNullOrEmpty(filename))
							filename = "Frontend/LeveLImages/Level_" + level.LevelPosition;
						
						// Load it
						level.FrontendImage = content.Load<Texture2D>(filename);
					}
					else
					{
						// Levels that are not game levels get the placeholder without trying to
						// load anything.
						level.FrontendImage = missingImage;
					}
				}
				catch (Exception)
				{
					// Write log msg
					Log.WriteLine("Error loading image of level " + level.Name + ", filename = " + filename);

					// If this is the case, load a dummy missing level image
					level.FrontendImage = missingImage;
				}
			}
		}

		/// <summary>
		/// Creates a default level
		/// </summary>
		public void CreateDefaultLevel()
		{
			LevelDesc desc = new LevelDesc();
			desc.Name = "Default";
			List<EnemyInstance> list = new List<EnemyInstance>();
			EnemyInstance e = new EnemyInstance();
			// Needs at least one enemy descriptor loaded; with none, indexing throws.
			e.EnemyName = EnemyDescManager.Instance.Enemies[0].Name;
			e.InitialPos = new Vector2(0.0f, 0.0f);
			e.InitialDir = new Vector2(1.0f, 1.0f);
			list.Add(e);
			desc.Enemies = list;
			levels.Add(desc);
		}

		/// <summary>
		/// Sorts the levels
		/// </summary>
		public void SortLevels()
		{
			levels.Sort((LevelDesc a, LevelDesc b) =>
			{
				// Ascending LevelPosition, so non-game (negative) levels sort first. Subtraction
				// is fine for normal position values.
				return a.LevelPosition - b.LevelPosition;
			});
		}

		/// <summary>
		/// Fills the list of game levels
		/// </summary>
		public void FillGameLevels()
		{
			// Allocate with the max size
			gameLevels = new List<LevelDesc>(levels.Count);
			// Now get those with position >= 0
			for (int i = 0; i < levels.Count; i++)
			{
				if(levels[i].LevelPosition >= 0)
					gameLevels.Add(levels[i]);
			}
		}

		/// <summary>
		/// Creates the singleton instance
		/// </summary>
		public static void Create()
		{
			Debug.Assert(instance == null, "You shouldn't try to initialize a singleton twice");

			if (instance == null)
			{
				instance = new LevelManager();
			}
		}

		/// <summary>
		/// Destroys the singleton instance
		/// </summary>
		public static void Destroy()
		{
			// Lets Create be called again afterwards.
			instance = null;
		}
	}
}
