using System;
using SFML.Audio;
using SFML.Graphics;
using SFML.Window;
using System.Collections.Generic;

namespace TalnoNo
{
	/// <summary>
	/// Loads names.txt once. Each "category { entries }" block becomes one bank row, and the
	/// category name maps to that row's index.
	/// </summary>
	public class NameGenerator
	{
		private const string NAMEFILE = "names.txt";

		private Dictionary<string, int> nameDictionary;

		private string[][] nameBank;

		public NameGenerator()
		{
			GenerateRawFileListing();
		}

		private void GenerateRawFileListing()
		{
			string text = Helpers.io.GetFileContents(Helpers.ContentPath("content", "data", "names.txt"));
			// If the file is missing or empty, nameBank and nameDictionary stay null.
			if (text == null || text.Length <= 0)
			{
				if (Assets.screenManager != null)
				{
					Assets.screenManager.console.AddMessage("Error: cannot access content/data/names.txt");
				}
				return;
			}
			text = Helpers.io.RemoveEmptyLines(text);
			// Trailing padding added after the last block before parsing.
			text += "     ";
			nameBank = ParseShader(text);
		}

		private string[][] ParseShader(string fileContents)
		{
			List<string> list = new List<string>();
			List<string[]> list2 = new List<string[]>();
			bool flag = true;
			while (flag)
			{
				int num = fileContents.IndexOf("{", StringComparison.CurrentCultureIgnoreCase);
				if (num < 0)
				{
					flag = false;
					continue;
				}
				string text = fileContents.Substring(0, num);
				text = text.Trim();
				list.Add(text);
				// The text up to and including "{" is consumed, so the next search starts inside
				// the block.
				fileContents = fileContents.Remove(0, num + 1);
				int num2 = fileContents.IndexOf("}", StringComparison.CurrentCultureIgnoreCase);
				// If a closing bracket is missing, parsing stops, and the category name already
				// added is dropped because it has no matching list.
				if (num2 < 0)
				{
					list.RemoveAt(list.Count - 1);
					if (Assets.screenManager != null)
					{
						Assets.screenManager.console.AddMessage("Error: content/data/names.txt has a missing end bracket.");
					}
					flag = false;
					continue;
				}
				string fileContents2 = fileContents.Substring(0, num2);
				string[] array = Helpers.CommentStrip(fileContents2);
				list2.Add(array);
				fileContents = fileContents.Remove(0, num2 + 1);
			}
			for (int i = 0; i < list.Count; i++)
			{
				for (int j = 0; j < list.Count; j++)
				{
					// Duplicate category names, ignoring case, reject the whole file, so no bank
					// or dictionary is built.
					if (i != j && string.Compare(list[i], list[j], ignoreCase: true) == 0)
					{
						Assets.screenManager.console.AddMessage("Error: content/data/names.txt has duplicate name categories.");
						return null;
					}
				}
			}
			string[][] array2 = new string[list.Count][];
			for (int k = 0; k < array2.Length; k++)
			{
				array2[k] = new string[list2[k].Length];
				for (int l = 0; l < array2[k].Length; l++)
				{
					array2[k][l] = list2[k][l];
				}
			}
			nameDictionary = new Dictionary<string, int>();
			for (int m = 0; m < list.Count; m++)
			{
				nameDictionary.Add(list[m], m);
			}
			return array2;
		}

		private string GetName(string category)
		{
			int dictionaryIndex = Helpers.GetDictionaryIndex(category, nameDictionary);
			if (dictionaryIndex < 0)
			{
				string text = $"Error: name generator missing category \"{category}\"";
				Assets.screenManager.console.AddMessage(text);
				return "ERROR";
			}
			int num = nameBank[dictionaryIndex].Length;
			if (num <= 0)
			{
				string text = $"Error: name generator category \"{category}\" is empty.";
				Assets.screenManager.console.AddMessage(text);
				return "ERROR";
			}
			// The upper bound here is the count, so it presumably picks any valid index. This
			// rests on RandInt excluding the upper bound.
			int num2 = Helpers.RandInt(0, num);
			return nameBank[dictionaryIndex][num2];
		}

		/// <summary>
		/// Rough English plural rules: s/o/x/z take "es", a consonant followed by y takes "ies", f
		/// becomes "ves", and everything else takes "s". A name shorter than two characters cannot
		/// be processed here.
		/// </summary>
		private string GetNamePlural(string category)
		{
			string name = GetName(category);
			string text = name.Remove(0, name.Length - 2);
			if (string.Compare(text[1].ToString(), "s") == 0 || string.Compare(text[1].ToString(), "o") == 0 || string.Compare(text[1].ToString(), "x") == 0 || string.Compare(text[1].ToString(), "z") == 0)
			{
				return name + "es";
			}
			if (string.Compare(text[1].ToString(), "y") == 0)
			{
				if (string.Compare(text[0].ToString(), "a") != 0 && string.Compare(text[0].ToString(), "e") != 0 && string.Compare(text[0].ToString(), "i") != 0 && string.Compare(text[0].ToString(), "o") != 0 && string.Compare(text[0].ToString(), "u") != 0)
				{
					name = name.Remove(name.Length - 1, 1);
					return name + "ies";
				}
			}
			else if (string.Compare(text[1].ToString(), "f") == 0)
			{
				name = name.Remove(name.Length - 1, 1);
				return name + "ves";
			}
			return name + "s";
		}

		public string GenerateOperationName()
		{
			return GetName("adjective") + GetName("animal");
		}

		public string GenerateZeppelinName()
		{
			int num = Helpers.RandInt(1, 10);
			string numeralString = Helpers.GetNumeralString(num);
			numeralString = Helpers.GetSentenceCase(numeralString);
			return $"{numeralString} {GetName("adjective")} Zeppelin";
		}

		public string GenerateContractName()
		{
			string text;
			switch (Helpers.RandInt(0, 3))
			{
			case 0:
				text = "-";
				break;
			case 1:
				text = ":";
				break;
			case 2:
				text = $"-{Helpers.RandInt(0, 9)}-";
				break;
			default:
				text = "";
				break;
			}
			// For example, 42, ":" and 3105 give "42:3105".
			string text2 = Helpers.RandInt(1, 99) + text + Helpers.RandInt(100, 99999);
			string result = $"{GetName("contract")} {GetName("contracttype")} {text2}";
			return result;
		}

		public string GenerateSquadName()
		{
			int num = Helpers.RandInt(0, 4);
			switch (num)
			{
			case 0:
				return $"{GetName("surname")}'s {GetNamePlural("animal")}";
			case 1:
				return $"{GenerateSquadNumber()} {GetName("adjective")} {GetNamePlural("animal")}";
			case 2:
				return $"{GenerateSquadNumber()} {GetName("adjective")} {GetNamePlural("animal")}";
			case 3:
				return $"{GenerateSquadNumber()} {GetName("animal")} {GetNamePlural("adjective")}";
			default:
				return GetName("animal");
			}
		}

		public string GenerateSquadNumber()
		{
			// This adds a suffix from the last digit only, so 111 becomes "111st".
			string text = Helpers.RandInt(100, 1000).ToString();
			string text2 = text[text.Length - 1].ToString();
			if (string.Compare(text2, "0", ignoreCase: true) == 0 || string.Compare(text2, "4", ignoreCase: true) == 0 || string.Compare(text2, "5", ignoreCase: true) == 0 || string.Compare(text2, "6", ignoreCase: true) == 0 || string.Compare(text2, "7", ignoreCase: true) == 0 || string.Compare(text2, "8", ignoreCase: true) == 0 || string.Compare(text2, "9", ignoreCase: true) == 0)
			{
				return text + "th";
			}
			if (string.Compare(text2, "1", ignoreCase: true) == 0)
			{
				return text + "st";
			}
			if (string.Compare(text2, "2", ignoreCase: true) == 0)
			{
				return text + "nd";
			}
			if (string.Compare(text2, "3", ignoreCase: true) == 0)
			{
				return text + "rd";
			}
			return text;
		}

		public string GenerateCityName()
		{
			string text = string.Empty;
			if (Helpers.RandInt(0, 3) <= 1)
			{
				text = text + GetName("cityprefix") + " ";
			}
			// Two city-name pieces are joined and then put into sentence case.
			string sentenceCase = Helpers.GetSentenceCase(GetName("cityname") + GetName("cityname"));
			return text + sentenceCase;
		}

		public string GeneratePersonName()
		{
			return $"{GetName("surname")} {GetName("initialname")}";
		}

		public string GenerateCareer()
		{
			return GetName("career");
		}

		public string GenerateScienceCareer()
		{
			return GetName("scicareer");
		}
	}
}
