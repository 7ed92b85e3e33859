/*
 * Builds random display names from word lists loaded from content/data/names.txt when the object
 * is constructed. The file is parsed into named blocks of entries. A dictionary maps each block's
 * name to its position in nameBank, and GetName picks a random entry from a named block. The
 * public generators combine picks from several blocks with random numbers, separators and simple
 * English plural and ordinal rules.
 */
using System;
using SFML.Audio;
using SFML.Graphics;
using SFML.Window;
using System.Collections.Generic;

namespace TalnoNo
{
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
			// If the file is missing or empty, the error goes to the console (when a screen
			// manager exists) and nameBank and nameDictionary stay unset.
			string text = Helpers.io.GetFileContents(Helpers.ContentPath("content", "data", "names.txt"));
			if (text == null || text.Length <= 0)
			{
				if (Assets.screenManager != null)
				{
					Assets.screenManager.console.AddMessage("Error: cannot access content/data/names.txt");
				}
				return;
			}
			text = Helpers.io.RemoveEmptyLines(text);
			text += "     ";
			nameBank = ParseNameBanks(text);
		}

		/// <summary>
		/// Expects blocks of the form category { entries }. The text before each opening brace,
		/// trimmed, becomes the category name, and CommentStrip turns the text up to the matching
		/// closing brace into that category's entries.
		/// </summary>
		private string[][] ParseNameBanks(string fileContents)
		{
			List<string> categories = new List<string>();
			List<string[]> entryLists = new List<string[]>();
			bool parsing = true;
			while (parsing)
			{
				// Parsing ends normally when no opening brace is left, and any text after the last
				// block is ignored.
				int openBracket = fileContents.IndexOf("{", StringComparison.CurrentCultureIgnoreCase);
				if (openBracket < 0)
				{
					parsing = false;
					continue;
				}
				string category = fileContents.Substring(0, openBracket);
				category = category.Trim();
				categories.Add(category);
				// Removing the parsed part keeps each search starting at the front of the
				// remaining text.
				fileContents = fileContents.Remove(0, openBracket + 1);
				int closeBracket = fileContents.IndexOf("}", StringComparison.CurrentCultureIgnoreCase);
				// If a closing bracket is missing, parsing stops, and the category name already
				// added is dropped because it has no matching list.
				if (closeBracket < 0)
				{
					categories.RemoveAt(categories.Count - 1);
					if (Assets.screenManager != null)
					{
						Assets.screenManager.console.AddMessage("Error: content/data/names.txt has a missing end bracket.");
					}
					parsing = false;
					continue;
				}
				string block = fileContents.Substring(0, closeBracket);
				string[] entries = Helpers.CommentStrip(block);
				entryLists.Add(entries);
				fileContents = fileContents.Remove(0, closeBracket + 1);
			}
			// Category names are compared without regard to case. Any duplicate logs an error and
			// returns null before nameDictionary is built.
			for (int i = 0; i < categories.Count; i++)
			{
				for (int j = 0; j < categories.Count; j++)
				{
					if (i != j && string.Compare(categories[i], categories[j], ignoreCase: true) == 0)
					{
						Assets.screenManager.console.AddMessage("Error: content/data/names.txt has duplicate name categories.");
						return null;
					}
				}
			}
			// The entry arrays are copied element by element into a jagged array that has one row
			// per category, in file order.
			string[][] banks = new string[categories.Count][];
			for (int k = 0; k < banks.Length; k++)
			{
				banks[k] = new string[entryLists[k].Length];
				for (int l = 0; l < banks[k].Length; l++)
				{
					banks[k][l] = entryLists[k][l];
				}
			}
			// Each category name is mapped to its row in the returned array, so GetName can find
			// its list by name.
			nameDictionary = new Dictionary<string, int>();
			for (int m = 0; m < categories.Count; m++)
			{
				nameDictionary.Add(categories[m], m);
			}
			return banks;
		}

		/// <summary>
		/// Returns the literal string "ERROR" and logs a console message when the category is
		/// missing or has no entries; otherwise it returns a random entry from that category.
		/// </summary>
		private string GetName(string category)
		{
			int dictionaryIndex = Helpers.GetDictionaryIndex(category, nameDictionary);
			if (dictionaryIndex < 0)
			{
				string text = $"Error: name generator missing category \"{category}\"";
				Assets.screenManager.console.AddMessage(text);
				return "ERROR";
			}
			int count = nameBank[dictionaryIndex].Length;
			if (count <= 0)
			{
				string text = $"Error: name generator category \"{category}\" is empty.";
				Assets.screenManager.console.AddMessage(text);
				return "ERROR";
			}
			int index = Helpers.RandInt(0, count);
			return nameBank[dictionaryIndex][index];
		}

		/// <summary>
		/// Applies simple English plural rules to a random entry: fox becomes foxes, pony becomes
		/// ponies, donkey becomes donkeys, wolf becomes wolves and cat becomes cats. The checks are
		/// case-sensitive and look only at lowercase letters.
		/// </summary>
		private string GetNamePlural(string category)
		{
			string name = GetName(category);
			// Keeps the last two characters, so the picked name must be at least two characters
			// long.
			string ending = name.Remove(0, name.Length - 2);
			if (string.Compare(ending[1].ToString(), "s") == 0 || string.Compare(ending[1].ToString(), "o") == 0 || string.Compare(ending[1].ToString(), "x") == 0 || string.Compare(ending[1].ToString(), "z") == 0)
			{
				return name + "es";
			}
			// A y after a vowel does not match the inner test and falls through to the plain +s at
			// the end.
			if (string.Compare(ending[1].ToString(), "y") == 0)
			{
				if (string.Compare(ending[0].ToString(), "a") != 0 && string.Compare(ending[0].ToString(), "e") != 0 && string.Compare(ending[0].ToString(), "i") != 0 && string.Compare(ending[0].ToString(), "o") != 0 && string.Compare(ending[0].ToString(), "u") != 0)
				{
					name = name.Remove(name.Length - 1, 1);
					return name + "ies";
				}
			}
			else if (string.Compare(ending[1].ToString(), "f") == 0)
			{
				// Only the final f is replaced, so an ending of fe would get ves appended after
				// the e.
				name = name.Remove(name.Length - 1, 1);
				return name + "ves";
			}
			return name + "s";
		}

		/// <summary>
		/// The two words are joined with no space between them.
		/// </summary>
		public string GenerateOperationName()
		{
			return GetName("adjective") + GetName("animal");
		}

		/// <summary>
		/// The random number is turned into its word form in sentence case and placed before an
		/// adjective, for example "Three Iron Zeppelin".
		/// </summary>
		public string GenerateZeppelinName()
		{
			int number = Helpers.RandInt(1, 10);
			string numeralString = Helpers.GetNumeralString(number);
			numeralString = Helpers.GetSentenceCase(numeralString);
			return $"{numeralString} {GetName("adjective")} Zeppelin";
		}

		public string GenerateContractName()
		{
			string separator;
			// The separator is a dash, a colon, a dash-digit-dash group or nothing, so a code can
			// look like 12-4-3456 or 123456.
			switch (Helpers.RandInt(0, 3))
			{
			case 0:
				separator = "-";
				break;
			case 1:
				separator = ":";
				break;
			case 2:
				separator = $"-{Helpers.RandInt(0, 9)}-";
				break;
			default:
				separator = "";
				break;
			}
			string code = Helpers.RandInt(1, 99) + separator + Helpers.RandInt(100, 99999);
			string result = $"{GetName("contract")} {GetName("contracttype")} {code}";
			return result;
		}

		/// <summary>
		/// Builds either a possessive form such as "Surname's Foxes" or a numbered form such as
		/// "342nd Iron Foxes"; case 3 instead puts the animal first and pluralises the adjective.
		/// </summary>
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
			string number = Helpers.RandInt(100, 1000).ToString();
			// Only the last digit chooses the suffix: 342 gives 342nd and 117 gives 117th.
			string lastDigit = number[number.Length - 1].ToString();
			if (string.Compare(lastDigit, "0", ignoreCase: true) == 0 || string.Compare(lastDigit, "4", ignoreCase: true) == 0 || string.Compare(lastDigit, "5", ignoreCase: true) == 0 || string.Compare(lastDigit, "6", ignoreCase: true) == 0 || string.Compare(lastDigit, "7", ignoreCase: true) == 0 || string.Compare(lastDigit, "8", ignoreCase: true) == 0 || string.Compare(lastDigit, "9", ignoreCase: true) == 0)
			{
				return number + "th";
			}
			if (string.Compare(lastDigit, "1", ignoreCase: true) == 0)
			{
				return number + "st";
			}
			if (string.Compare(lastDigit, "2", ignoreCase: true) == 0)
			{
				return number + "nd";
			}
			if (string.Compare(lastDigit, "3", ignoreCase: true) == 0)
			{
				return number + "rd";
			}
			return number;
		}

		public string GenerateCityName()
		{
			string text = string.Empty;
			// The prefix and its trailing space are added only when RandInt(0, 3) returns 0 or 1.
			if (Helpers.RandInt(0, 3) <= 1)
			{
				text = text + GetName("cityprefix") + " ";
			}
			// Two cityname pieces are joined and sentence-cased, so only the first letter of the
			// combined word is meant to be capitalised.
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
