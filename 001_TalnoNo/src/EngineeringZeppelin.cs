/*
 * Lets the player pick an idle zeppelin's target on the geoscape and fly it to that territory's
 * capital to capture it. UpdateInput advances a looping timer, then on a left click over a
 * territory that passes CanCaptureTerritory starts GotoDestination with two callbacks. OnCapture
 * marks the territory as captured by humans, and OnCaptureDone gives its goodie and recomputes the
 * player's bomb limit. Both callbacks read territoryToCapture, which is stored right after the
 * trip is ordered. The drawing methods repeat the hover and idle checks to show a waypoint line,
 * territory markers and a help line.
 */
using System;

using SFML;
using SFML.Window;
using SFML.Audio;
using SFML.Graphics;

using Tao.OpenGl;

using sd = System.Drawing;
using swf = System.Windows.Forms;

namespace TalnoNo
{
	class EngineeringZeppelin : Zeppelin
	{
	    /// <summary>
	    /// Index into geoscape.Territories of the territory picked by the last accepted click; both
	    /// capture callbacks read it.
	    /// </summary>
	    int territoryToCapture;
		
		/// <summary>
		/// Looping phase advanced each UpdateInput call; it is clamped and reset to 0 on reaching
		/// 1, so it cycles instead of holding at the end.
		/// </summary>
		float donutTransition;
		
		/// <summary>
		/// The display name gets a random number from Helpers.RandInt(100, 999) as a suffix, for
		/// example "Dang Ranger 542".
		/// </summary>
		public EngineeringZeppelin() : base()
		{
		    typeName = Resources.engineeringZeppelin; 
		    name = "Dang Ranger " + Helpers.RandInt(100, 999);
		    
			drawLength = 48;
			drawWidth = 48;
			
			image = Sprites.geoscape.blimpSmall;
		}
		
        public override void Activate()
        {
            base.Activate();

            MoveCamera();
            // Hover drawing is switched on whenever this zeppelin takes its turn; UpdateInput
            // switches it off once a capture order is given.
            geoscape.SetHoverDraw(true);
        }
        
        private void MoveCamera()
        {
        }
        
        /// <summary>
        /// The negative-index check must come first because every later test uses HoverTerritory as
        /// an array index. A territory qualifies only if it has no zombies, this zeppelin is idle,
        /// its owner is neither human nor zombie, and it passes territoryIsNeighbor.
        /// </summary>
        bool CanCaptureTerritory()
        {
    	    if (geoscape.HoverTerritory < 0)
    	    {
                return false;
    	    }
    	    
    	    if (geoscape.Territories[geoscape.HoverTerritory].ZombieLevel > 0)
            {
                return false;
            }
            
            if (ZepState != ZState.idle)
            {
                return false;
            }
            
    		Faction faction = geoscape.Territories[geoscape.HoverTerritory].Owner;
    		
            if (faction == Faction.human || faction == Faction.zombie)
            {
                return false;
            }


            if (!territoryIsNeighbor(geoscape.HoverTerritory))
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Unlike capture, this accepts only a hovered territory the human already owns that has no
        /// ArtyLocations yet, and only while the zeppelin is idle.
        /// </summary>
        bool canPlaceTurret()
        {
    	    if (geoscape.HoverTerritory < 0)
    	    {
                return false;
    	    }

            if (ZepState != ZState.idle)
            {
                return false;
            }

            if (geoscape.Territories[geoscape.HoverTerritory].ArtyLocations != null)
            {
                return false;
            }

            Faction faction = geoscape.Territories[geoscape.HoverTerritory].Owner;

            if (faction == Faction.human)
            {
                return true;
            }

            return false;
        }
        
		public override void UpdateInput(float elapsedTime, InputManager inputManager, bool isActive)
		{
			donutTransition = Helpers.Clamp(donutTransition + Helpers.GetDelta(elapsedTime, 0.7f));
			if (donutTransition >= 1)
			{
				donutTransition = 0;
			}

            // Returns before CanCaptureTerritory and the array lookups below, which would fail on
            // the negative index used for "nothing hovered".
            if (geoscape.HoverTerritory < 0)
            {
                return;
            }
				
			if (CanCaptureTerritory() && inputManager.MouseLeftClick)
			{
			    // The target uses CapitalPosition unscaled, while DrawWaypointLine multiplies the
			    // same position by TILESIZE for drawing.
			    Vector2 hoverTarget = new Vector2(geoscape.Territories[geoscape.HoverTerritory].CapitalPosition.X, geoscape.Territories[geoscape.HoverTerritory].CapitalPosition.Y);
				GotoDestination(hoverTarget, OnCapture, OnCaptureDone);
				territoryToCapture = geoscape.HoverTerritory;
				
				// Hides the hover highlight for the rest of the trip; Activate turns it back on at
				// the next turn.
				geoscape.SetHoverDraw(false);
			}
		}
		
        void OnCapture(object sender, EventArgs e)
        {
            geoscape.Territories[territoryToCapture].HumanCapture();
        }
        
		private void OnCaptureDone(object sender, EventArgs e)
		{
		    // a goodie must already be set...
            geoscape.GiveGoodie(territoryToCapture);
            // The bomb maximum is recomputed from the geoscape after the goodie is given.
            geoscape.player1.SetMaxBombs(geoscape);
		}
		
        public override void DrawLines(bool isActive)
        {
            base.DrawLines(isActive);
            
            // Inactive zeppelins still draw their base lines but get no waypoint line.
            if(!isActive)
            {
                return;
            }

            DrawWaypointLine();
        }

        void DrawWaypointLine()
        {
            if(ZepState != ZState.idle)
            {
                return;
            }

            if(geoscape.HoverTerritory < 0)
            {
                return;
            }

            // The line starts at the zeppelin and ends at the hovered capital in world units, or
            // at the mouse when capture is not allowed. For example, a capital at tile (10, 4)
            // with a TILESIZE of 16 gives an end point of (160, 64).
            float x1 = Position.X;
            float y1 = Position.Y;

            float x2;
            float y2;
            Color color = new Color(0, 160, 0);
            int fadeTimes = 5;
            int dashSize = Constants.TILESIZE * 2;
            
            if (CanCaptureTerritory())
            {
                x2 = geoscape.Territories[geoscape.HoverTerritory].CapitalPosition.X * Constants.TILESIZE;
                y2 = geoscape.Territories[geoscape.HoverTerritory].CapitalPosition.Y * Constants.TILESIZE;
            }
            else
            {
                // gross... changing draw states...
                Gl.glEnd();
                // Gl.glEnd above closes the caller's open line batch for the mouse-to-world
                // conversion, and glBegin(GL_LINES) below reopens it, so this branch expects to
                // run between glBegin(GL_LINES) and glEnd.
                double worldX;
                double worldY;
                Helpers.GetWorldFromMouse(Assets.screenManager.inputmanager.MousePos.X, Assets.screenManager.inputmanager.MousePos.Y, out worldX, out worldY);
                Gl.glBegin(Gl.GL_LINES);

                x2 = (float)worldX;
                y2 = (float)worldY;
                

                // Error styling: a different colour, 2 fade steps instead of 5, and dashes twice
                // as long.
                color = Constants.GEOERRORLINECOLOR;
                fadeTimes = 2;
                dashSize = Constants.TILESIZE * 4;
                
            }
            Assets.screenManager.drawmanager.DrawDottedLine(x1, y1, 3, x2, y2, 3, dashSize, fadeTimes, color);        
        }

		bool territoryIsNeighbor(int index)
		{
            return false;
		}

        /// <summary>
        /// Inactive zeppelins return before base.Draw, so nothing of theirs is drawn here.
        /// </summary>
        public override void Draw(bool isActive)
        {
            if (!isActive)
            {
                return;
            }

            base.Draw(isActive);

            DrawAvailableTerritoryMarkers();
            DrawHelpLine();
        }
        
        void DrawHelpLine()
        {
            if (geoscape.HoverTerritory < 0)
            {
                return;
            }
            
            if (ZepState != ZState.idle)
            {
                return;
            }
            
            string helpText;
            
			// The help line is shown only for a neighbouring territory; in every other case the
			// method returns without drawing.
			if (territoryIsNeighbor(geoscape.HoverTerritory))
			{
				helpText = String.Format("Left-click to capture {0}", geoscape.Territories[geoscape.HoverTerritory].Name);
			}
			else
			{
				return;
			}
	        Assets.screenManager.drawmanager.DrawHelpline(helpText, geoscape.Territories[geoscape.HoverTerritory].HoverTransition);
        }
        
        void DrawAvailableTerritoryMarkers()
        {
            if (ZepState != ZState.idle)
            {
                return;
            }
            
    	    // Each capital is converted from tiles to world units and then to screen coordinates.
    	    // Its HoverTransition sets the marker scale, so hovered territories grow.
    	    for (int i = 0; i < geoscape.Territories.Length; i++)
    	    {
                float scale = geoscape.Territories[i].HoverTransition;
    	    	float x = geoscape.Territories[i].CapitalPosition.X * Constants.TILESIZE;
    	    	float y = geoscape.Territories[i].CapitalPosition.Y * Constants.TILESIZE;
    	    	
    	    	Vector2 pos = Helpers.GetCoordsFromWorld(x, y);
    	    	
                if (territoryIsNeighbor(i))
                {

                    Assets.screenManager.drawmanager.DrawAvailableTerritory(pos, scale);

                }
                else
                {
                    // The negative sign is placed at the mouse centre, not at the capital, using
                    // this territory's scale.
                    Assets.screenManager.drawmanager.DrawNegativeSign(Helpers.GetMouseCenter(), scale);
                }
    	    }
        }
	}
}
