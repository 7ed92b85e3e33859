/*
 * Runs one player's zeppelin order phase, giving each zeppelin a turn in array order. The
 * constructor links every zeppelin to the geoscape and to OnZeppelinDone. Activate lines the
 * zeppelins up beside the human base and starts the orders. activeZeppelin holds the current turn:
 * it is -1 before orders start, and it moves past the last index once every zeppelin has reported
 * done, which raises onDone. Input, Draw, DrawLines and Draw3D loop over player.Zeppelins and pass
 * each one a flag that says whether it is the active one.
 */
using System;
using SFML.Graphics;

using Tao.OpenGl;

namespace TalnoNo
{
    class ZeppelinMode : GeoControlMode
    {
		enum EngineerState
        {
			orders,
			orderAnimation
		}
        int activeZeppelin = 0;

        EngineerState currentState;
        
        Player player;
        
        int homePosX;
        int homePosY;
        
        GeoScape ownerGeoscape;

        /// <summary>
        /// Raised once the last zeppelin reports done. It is invoked without a null check, so the
        /// constructor's doneEvent must not be null.
        /// </summary>
        event System.EventHandler<GenericArgs> onDone;
        

        public ZeppelinMode(Player ownerPlayer, GeoScape geoscape, System.EventHandler<GenericArgs> doneEvent) : base()
        {
            onDone += doneEvent;
            
            /* track home position camera focus */
            ownerGeoscape = geoscape;

            player = ownerPlayer;

			// GetHomeBase returns the capital of the first territory flagged IsHumanBase, or (1,
			// 1) when none is flagged.
			Point home = GetHomeBase(geoscape);
			homePosX = home.X;
            homePosY = home.Y;
            
			for (int i = 0; i < player.Zeppelins.Length; i++)
			{
				player.Zeppelins[i].SetInfo(geoscape, this);
				player.Zeppelins[i].SetDoneEvent(OnZeppelinDone);
			}
		}

		Point GetHomeBase(GeoScape geoscape)
		{
            for (int i = 0; i < geoscape.Territories.Length; i++)
            {
                if (geoscape.Territories[i].IsHumanBase)
                {
                    return geoscape.Territories[i].CapitalPosition;
                }
            }
            return new Point(1, 1);
		}

		/// <summary>
		/// starting point for engineer walk and engineer build
		/// </summary>
		public override void StartOrders()
		{
			currentState = EngineerState.orders;
			
			ActivateOrders();
			
			// The game autosaves only once the player has at least one mission, so the very first
			// order phase does not save.
			if (ownerGeoscape.player1.MissionCount >= 1)
			{
				ownerGeoscape.AutosaveGame(null, null);
			}
		}

		public override void Activate(int playerIndex, GenericArgs e)
        {
			// Stays -1 when the player has no zeppelins, because ActivateOrders then selects none.
			activeZeppelin = -1;

			// Parking spots start 1.5 tiles right of the base and are spaced 1.5 apart on its row:
			// a base at (10, 5) puts three zeppelins at x 11.5, 13 and 14.5, all at y 5.
			float dx = homePosX + 1.5f;
			int dy = homePosY;

			for (int i = 0; i < player.Zeppelins.Length; i++)
			{
				player.Zeppelins[i].ResetToReadyState();
				
				player.Zeppelins[i].SetBasePosition(dx, dy);
				dx += 1.5f;
			}
			
			StartOrders();
			
			// The welcome help item is added only while MissionCount is 0 or less.
			if (ownerGeoscape.player1.MissionCount <= 0)
			{
				ownerGeoscape.helpsystem.AddItem("Welcome!", "welcome", ownerGeoscape.player1);
			}
        }

        protected override void UpdateInput(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
        	// Every zeppelin gets input each frame, but only the one whose index equals
        	// activeZeppelin is told it is active.
        	if (currentState == EngineerState.orders)
        	{
				for (int i = 0; i < player.Zeppelins.Length; i++)
				{
					bool isActive = i == activeZeppelin;
					player.Zeppelins[i].UpdateBaseInput(elapsedTime, inputManager, isActive);
				}
        	}
        }
        
        /// <summary>
        /// Moves the turn on. With 3 zeppelins, a done event from index 2 makes activeZeppelin 3,
        /// which is greater than 2, so onDone fires instead of another Activate.
        /// </summary>
        void OnZeppelinDone(object sender, EventArgs e)
        {
            // got to next...
            activeZeppelin++;
            if (activeZeppelin > player.Zeppelins.Length - 1)
            {
            	onDone(this, new GenericArgs());
            }
            else
            {
            	player.Zeppelins[activeZeppelin].Activate();
            }
        }

        private void ActivateOrders()
		{
			if (player.Zeppelins.Length > 0)
			{
				activeZeppelin = 0;
				player.Zeppelins[activeZeppelin].Activate();
			}
		}

        public override void Draw(float elapsedTime)
        {
			// After the last turn the index is past the end, and nothing is drawn. An index of -1
			// still passes this check, so the later steps guard against it.
			if(activeZeppelin > player.Zeppelins.Length - 1)
			{
				return;
			}

            DrawUnitInfo();
			DrawInfoBox();

            for (int i = 0; i < player.Zeppelins.Length; i++)
            {
				bool isActive = i == activeZeppelin;
			
                player.Zeppelins[i].Draw(isActive);
            }
            
            if (currentState == EngineerState.orders)
            {
                // A goodie is drawn only for territories that have goodie1 set and a ZombieLevel
                // above zero.
                for (int i = 0; i < ownerGeoscape.Territories.Length; i++)
                {
                    if (ownerGeoscape.Territories[i].goodie1 == null)
                    {
                        continue;
                    }

                    if (ownerGeoscape.Territories[i].ZombieLevel <= 0)
                    {
                        continue;
                    }

                    ownerGeoscape.Territories[i].DrawGoodie();
                }
            }
            
            if (activeZeppelin >= 0)
            {
                player.Zeppelins[activeZeppelin].Draw2D();
            }
        }

        /// <summary>
        /// The panel appears only when there is an active zeppelin and it is in order mode.
        /// </summary>
        private void DrawUnitInfo()
        {
            if (activeZeppelin < 0)
            {
                return;
            }
            
        	if (!player.Zeppelins[activeZeppelin].IsInOrderMode)
        	{
        	    return;
        	}
            
            
            int screenWidth = Constants.optionsData.VideoWidth;
            
            Vector2 panelPos = new Vector2(screenWidth / 2, Constants.SUPPLYBAR_HEIGHT + 30);
        	// Helpers.PopLerp turns the active zeppelin's ActiveTransition into a vertical offset
        	// that slides the panel into place.
        	panelPos.Y += Helpers.PopLerp(200, -40, 0, player.Zeppelins[activeZeppelin].ActiveTransition);
            
            
            // The glow, crest, name and prompt each take their own Helpers.Pulse value, with first
            // arguments 2, 4 and 7, as a vertical offset.
            float offsetTimer = Helpers.Pulse(2f, 3f);
        	Assets.screenManager.drawmanager.Draw(Sprites.menu.glowRectangle, panelPos + new Vector2(0, 56) + new Vector2(0, offsetTimer), Helpers.fadeColor(new Color(0, 0, 0, 72), player.Zeppelins[activeZeppelin].ActiveTransition), 0, 3f);
            
            Assets.screenManager.drawmanager.Draw(Sprites.menu.nuevosCrest, panelPos + new Vector2(0, offsetTimer - 4), Color.White, 0f, 0.8f);
            
            panelPos.Y += 28;
            float engineerNameTimer = Helpers.Pulse(4f, 3f);
            // Draws a black copy offset by (3, 3) first as a shadow, then the white outlined name
            // on top.
            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.fette036, "" + player.Zeppelins[activeZeppelin].Name, panelPos + new Vector2(3, 3) + new Vector2(0, engineerNameTimer), Color.Black, 0f, TextAlign.CenterCenter, 1.2f);
        	Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.fette036, "" + player.Zeppelins[activeZeppelin].Name, panelPos + new Vector2(0, engineerNameTimer), Color.White, Color.Black, 0f, TextAlign.CenterCenter, 1.2f);
            
            panelPos.Y += 38;
            float engineerInfoTimer = Helpers.Pulse(7f, 3f);
        	string textToDraw = "Select territory to evacuate";
			Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid036, textToDraw, panelPos + new Vector2(2, 2) + new Vector2(0, engineerInfoTimer), Color.Black, 0f, TextAlign.CenterCenter, 1.2f);
        	Assets.screenManager.drawmanager.DrawStringOutline(Assets.Fonts.accid036, textToDraw, panelPos + new Vector2(0, engineerInfoTimer), new Color(255, 200, 0), new Color(0, 0, 0, 96), 0f, TextAlign.CenterCenter, 1.2f);
        }

        public void DrawInfoBox()
        {
        }
        
        public override void DrawLines()
        {
        	// Unit lines are drawn only during the orders state.
        	if (currentState != EngineerState.orders)
        	{
        		return;
        	}
        	
            for (int i = 0; i < player.Zeppelins.Length; i++)
            {
				bool isActive = i == activeZeppelin;
         		player.Zeppelins[i].DrawLines(isActive);
        	}
        }
        
        public override void Draw3D()
        {
            for (int i = 0; i < player.Zeppelins.Length; i++)
            {
                	// Makes the active zeppelin blink: it is skipped when the truncated worldTimer
                	// * 6 is even. For example, worldTimer 0.1 gives 0, so it is hidden, and 0.2
                	// gives 1, so it is drawn; it toggles every sixth of a timer unit.
                	if (activeZeppelin == i && (int)(Constants.worldTimer * 6) % 2 == 0)
                	{
                    	continue;
                	}

                player.Zeppelins[i].Draw3D();
            }
        }
    }
}
