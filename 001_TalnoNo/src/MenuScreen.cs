/*
 * Screen subclass that owns an array of menu buttons and fans each input update and draw call out
 * to every button in array order. Both loops return at once when the array is null or empty, so a
 * menu can exist before SetButtons is called.
 */
using SFML.Audio;
using SFML.Graphics;
using SFML.Window;

namespace TalnoNo
{
	internal class MenuScreen : Screen
	{
		protected MenuButton[] menuButtons;

		public MenuButton[] menubuttons
		{
			get
			{
				return menuButtons;
			}
		}

		public override void UpdateInput(float elapsedTime, InputManager inputManager)
		{
			if (menuButtons == null || menuButtons.Length <= 0)
			{
				return;
			}
			for (int i = 0; i < menuButtons.Length; i++)
			{
				menuButtons[i].UpdateInput(elapsedTime, inputManager);
			}
		}

		/// <summary>
		/// Stores the caller's array itself, so later changes the caller makes to its elements show
		/// up in this menu.
		/// </summary>
		public void SetButtons(MenuButton[] buttons)
		{
			menuButtons = buttons;
		}

		/// <summary>
		/// Every button is drawn with the same offset, so moving the offset shifts the whole menu
		/// together.
		/// </summary>
		public void DrawButtons(float elapsedTime, Vector2 offset)
		{
			if (menuButtons == null || menuButtons.Length <= 0)
			{
				return;
			}
			for (int i = 0; i < menuButtons.Length; i++)
			{
				menuButtons[i].Draw(offset, 1f);
			}
		}
	}
}
