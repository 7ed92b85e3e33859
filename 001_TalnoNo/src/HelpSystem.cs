/*
 * Keeps a list of help icons that are shown when the player meets an entry for the first time.
 * AddItem creates an icon only if tips are enabled and the player does not have the page yet, and
 * it records the page immediately. UpdateInput updates every icon with its list index and then
 * removes the dormant ones, and Draw draws them by the same index.
 */
using System;
using System.Collections.Generic;

namespace TalnoNo
{
	public class HelpSystem
	{
		List<HelpIcon> helpIcons;

		public HelpSystem()
		{
			this.helpIcons = new List<HelpIcon>();
		}

		public Boolean HasHovering()
		{
			if (this.helpIcons.Count <= 0)
				return false;

			for (Int32 i = 0; i < helpIcons.Count; i++)
			{
				if (helpIcons[i].IsHovering)
					return true;
			}

			return false;
		}

		public void ClearAll()
		{
			helpIcons.Clear();
		}

		/// <summary>
		/// Returns false when tips are turned off or the page is already unlocked. The page names
		/// are compared without regard to case. The page is added before the icon, so the same
		/// entry never queues a second icon.
		/// </summary>
		public Boolean AddItem(String properName, String entryName, Player player)
		{
			if (Constants.optionsData.zedtips == false)
				return false;

			for (Int32 i = 0; i < player.zedpedia_Pages.Length; i++)
			{
				if (String.Compare(player.zedpedia_Pages[i], entryName, true) == 0)
					return false;
			}

			player.AddZedpediaPage(entryName);

			helpIcons.Add(new HelpIcon(properName, entryName));

			return true;
		}

		public void UpdateInput(float elapsedTime, InputManager inputManager, Player player)
		{
			if (helpIcons.Count <= 0)
				return;

			for (Int32 i = 0; i < helpIcons.Count; i++)
			{
				helpIcons[i].Update(elapsedTime, inputManager, i, player);
			}

			//cleanup

			for (Int32 i = helpIcons.Count - 1; i >= 0; i--)
			{
				if (helpIcons[i].IsDormant)
				{
					helpIcons.RemoveAt(i);
				}
			}
		}

		public void Draw()
		{
			if (helpIcons.Count <= 0)
				return;
			
			for (Int32 i = 0; i < helpIcons.Count; i++)
			{
				helpIcons[i].Draw(i);
			}			
		}
	}
}
