using System;

using SFML;
using SFML.Graphics;

namespace TalnoNo
{
	/// <summary>
	/// Contract screen for hiring one goodie: shows its details, lets the player rename the squad,
	/// and signs it with an animation that grants the goodie when finished.
	/// </summary>
	class MercContract : MenuScreen
	{
		#region Constants

		/// <summary>
		/// The maximum number of mercenary contracts that you can have at one time.
		/// </summary>
		private const int MAXCONTRACTS = 8;

		/// <summary>
		/// Width of the SIGN CONTRACT button.
		/// </summary>
		private const int HIREWIDTH = 250;
		
		/// <summary>
		/// Height of the SIGN CONTRACT button.
		/// </summary>
		private const int HIREHEIGHT = 70;
		
		/// <summary>
		/// Width of the client contract description.
		/// </summary>
		private const int PANELWIDTH = 600;
		
		/// <summary>
		/// Height of the client contract description.
		/// </summary>
		private const int PANELHEIGHT = 600;

		/// <summary>
		/// Amount of time to keep the Mercenary Contract open before it returns to the country overview screen.
		/// </summary>
		private const float WAITTIME = 0.4f;

		#endregion
		
		
		#region Properties
		
		/// <summary>
		/// The goodie being added to an inventory.
		/// </summary>
		Goodie goodie;

		/// <summary>
		/// The player instance.
		/// </summary>
		Player player;

		/// <summary>
		/// MAXCONTRACTS minus the number of goodies the player already holds.
		/// </summary>
		int contractNumber;

		/// <summary>
		/// The animated signing transition value.
		/// </summary>
		float signatureTransition;

		/// <summary>
		/// The animated state transition value.
		/// </summary>
		float stateTransition;

		/// <summary>
		/// Displays tutorial popup UI messages.
		/// </summary>
		HelpSystem helpSystem;
		
		/// <summary>
		/// The state of the screen, either normal, or signing. The signing state is during 
		/// the animated signature of the Mercenary Contract before it goes to the overview screen.
		/// </summary>
		private MercContractState mercContractState;
		/// <summary>
		/// The states go in order normal, signing, waiting, done; only normal responds to input.
		/// </summary>
		private enum MercContractState { normal, signing, waiting, done };

		/// <summary>
		/// If the player has looked at the help popups for a goodie before.
		/// </summary>
		bool hasShownHelp;

		#endregion
		
		
		#region Constructor
		
		public MercContract(Goodie item, Player plyr)
		{
			transitionOnTime = 0.2f;
			transitionOffTime = 0.15f;

			player = plyr;
			// Computed once here; goodies held, bought or lost while the screen is open do not
			// change it.
			contractNumber = (MAXCONTRACTS - plyr.GetGoodieAmount());
			// A generated squad name is assigned at once, so the goodie carries one even if the
			// player never renames it.
			item.SetSquadName(Assets.screenManager.namegenerator.GenerateSquadName());
			goodie = item;

			Vector2 center = Helpers.GetScreenCenter();
			MenuButton button01 = new MenuButton((int)center.X, (int)center.Y + 115, 280, 30, OnRename);
			MenuButton button02 = new MenuButton((int)center.X, (int)center.Y + 235, HIREWIDTH, HIREHEIGHT, OnSign);
			
			menuButtons = new MenuButton[]
			{
				button01, button02
			};
			
			helpSystem = new HelpSystem();
		}

		#endregion


		#region Methods

		private void OnRename(object sender, EventArgs e)
		{
			Assets.screenManager.audiomanager.PlaySound("pageturn");
			string title = string.Format("Name of {0} team:", goodie.shortname);
			ScreenManager.AddScreen(new NameCustomizer(title, OnRenameDone, null));
		}
        
		private void OnRenameDone(object sender, GenericArgs e)
		{
            // This happens on cancel, so we need to abort.
            if (e == null)
            {
                return;
            }
			if (e.string01 == null)
			{
				return;
			}
			Assets.screenManager.audiomanager.PlaySound("signature");
			goodie.SetSquadName(e.string01);
		}

		/// <summary>
		/// The player clicked to sign the mercenary contract.
		/// </summary>
		private void OnSign(object sender, EventArgs e)
		{
			mercContractState = MercContractState.signing;
			Assets.screenManager.audiomanager.PlaySound("signature");
		}

		public override void UpdateInput(float elapsedTime, InputManager inputManager)
		{
			if (mercContractState == MercContractState.signing)
			{
				// Both values advance over Constants.GAME_SIGNATURETIME; only stateTransition is
				// reset, so the signature stays fully drawn while waiting.
				stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, Constants.GAME_SIGNATURETIME));
				signatureTransition = Helpers.Clamp(signatureTransition + Helpers.GetDelta(elapsedTime, Constants.GAME_SIGNATURETIME));
                
				if (stateTransition >= 1)
				{
					stateTransition = 0;
					mercContractState = MercContractState.waiting;
				}
            }
			else if (mercContractState == MercContractState.waiting)
            {
				stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, WAITTIME));

				// The goodie is given only here, after the signature and the WAITTIME pause, and
				// the state becomes done so this runs once.
				if (stateTransition >= 1)
				{
					stateTransition = 0;
					mercContractState = MercContractState.done;
					GiveItem();
					Assets.screenManager.audiomanager.PlaySound("fanfareitem");
					ExitScreen();
				}
            }
			else if (mercContractState == MercContractState.normal)
			{
				helpSystem.UpdateInput(elapsedTime, inputManager, player);

				// Enter, Escape and Space all sign; no key closes the screen without hiring.
				if (inputManager.PressEnter || inputManager.PressEsc || inputManager.PressSpacebar)
				{
					OnSign(null, null);
				}
				else
				{
					// Just show the help page once per goodie.
					if (!hasShownHelp)
					{
						hasShownHelp = true;
						helpSystem.AddItem(goodie.Name, goodie.ZedpediaString, player);
					}

					base.UpdateInput(elapsedTime, inputManager);
				}
			}
		}

		private void GiveItem()
		{
			// Without a player the screen still closes, but nothing is purchased or logged.
			if (player == null)
			{
				return;
			}
            
            goodie.OnPurchase(goodie.SquadName, player);

            string inboxString = string.Format("NEW MERCENARY CONTRACT:\n{0} ({1})\n\n", goodie.SquadName, goodie.Name);
            player.AddLog(inboxString);
        }

		public override void Draw(float elapsedTime)
		{
			ScreenManager.drawmanager.DrawFade(Helpers.fadeColor(new Color(0, 0, 0, 212), Transition));
			
			DrawDescription();

			helpSystem.Draw();
		}
        
        private void DrawDescription()
		{
			Vector2 center = Helpers.GetScreenCenter();
			
			// Upper left corner of the NAC window.
			Vector2 m_left = center + new Vector2 (-300, -310);
			
			// Distance from the macguffin item label to the right edge of the screen.
			int offsetDistance = Constants.optionsData.VideoWidth - (int)m_left.X;
			Vector2 newOffset = new Vector2(0, 0);
			// The panel slides in from the right edge of the screen while Transition goes from 0
			// to 1.
			newOffset.X = Helpers.Lerp(offsetDistance, 0, Transition);
			m_left += newOffset;
			
			Assets.screenManager.drawmanager.DrawPaper(m_left.X, m_left.Y, PANELWIDTH, PANELHEIGHT, Constants.PAPERCOLOR);
			
			Vector2 m_text = m_left + new Vector2(PANELWIDTH / 2f, 14f);
			
			// Nuevos Aires Contract logo
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018, "NUEVOS AIRES MERCENARY CONTRACT", m_text, new Color(0, 0, 0, 160), 0, TextAlign.CenterTop, 0.6f);
			
			// Department text
			m_text.Y = m_text.Y + 20;
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismoi027, "Department of Hearts & Minds", m_text, new Color(0, 0, 0, 96), 0, TextAlign.CenterTop, 0.7f);
			
			// "Contract 7 of 7"
			m_text.Y = m_text.Y + 27;
			// Shows contractNumber - 1 against a fixed 7; for a player holding no goodies that
			// reads "Contract 7 of 7".
			string contract_number = string.Format("Contract {0} of {1}", contractNumber - 1, 7);
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.dustismoi015, contract_number, m_text, new Color(0, 0, 0, 96), 0, TextAlign.CenterTop, 0.5f);
			
			// Goodie Photo
			int ImageX = 85;
			if (goodie.PhotoImage != null)
			{
				Assets.screenManager.drawmanager.DrawPhoto(m_left + new Vector2(24, ImageX), goodie.PhotoImage);
			}
			
			// Drop shadow for goodie squad name.
			Vector2 m_shadowoffset = new Vector2(3, 3);
			
			Vector2 m_squadname = m_left + new Vector2(PANELWIDTH / 2f, 315f);
			
			string CS = goodie.SquadName;
			
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.fette027, CS, m_squadname + m_shadowoffset, Color.Black, 0, TextAlign.CenterTop, 0.9f);
			Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.fette027, CS, m_squadname, Constants.UICOLOR, Color.Black, 0, TextAlign.CenterTop, 0.9f);
			
			// Goodie Description
			Vector2 m_description = m_left + new Vector2(PANELWIDTH / 2f, (315f + 60));
			m_description.Y = m_description.Y + 15;
			
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, goodie.Description, m_description, Color.Black, 0, TextAlign.CenterTop, 0.6f);
			
			//--------------------------------------------------------------------------------
			// Rename goodie button.
			m_description.Y = m_description.Y + 23;
			// The rename prompt is hidden once signing begins, though its button area is not
			// removed here.
			if (mercContractState == MercContractState.normal)
			{
				Color color = menuButtons[0].IsHovering ? new Color(0, 144, 255) : new Color(0, 0, 0, 96);
				float scale = menuButtons[0].IsHovering ? 0.6f : 0.57f;
				Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din018, "CLICK HERE TO RENAME", m_description, color, 0, TextAlign.CenterTop, scale);	
			}
			//--------------------------------------------------------------------------------
			
			m_description.Y = m_description.Y + 45;
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, "IN WITNESS WHEREOF, the parties hereto have executed", m_description, Color.Black, 0, TextAlign.CenterTop, 0.6f);
			
			m_description.Y = m_description.Y + 20;
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.veteran018, "this Contract to the Agreement for mercenary services.", m_description, Color.Black, 0, TextAlign.CenterTop, 0.6f);
			
			// Places the signature line above and to the left of the sign button and moves it with
			// the slide-in.
			Vector2 m_signcoords = new Vector2(menubuttons[1].PositionX, menubuttons[1].PositionY) + new Vector2(-125, -35) + newOffset;
			
			Assets.screenManager.drawmanager.DrawSignatureLine(m_signcoords, menuButtons[1].IsHovering, signatureTransition, Transition, player.Name);
			
			if (menuButtons[1].IsHovering && mercContractState == MercContractState.normal)
			{
				Assets.screenManager.drawmanager.DrawTooltip(new string[] { "Add this mercenary", "to your roster." });
			}
		}
		
		#endregion
	}
}
