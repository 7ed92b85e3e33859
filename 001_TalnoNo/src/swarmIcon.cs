/*
 * Animated arrow that carries a zombie spread from one territory's capital to another. Activate
 * stores the endpoints and travel time, switches the arrow active and fixes its angle. Update
 * advances a 0-to-1 progress and, on reaching 1, turns dormant and reports the end territory with
 * level 1 to the handler given at construction. Draw eases the arrow between the capitals and
 * fades it at both ends.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    class SwarmIcon
    {

        private enum SwarmIconState
        {
            dormant,
            active
        }


        int startTerritory, endTerritory;
        float transitionMax;
        float transition;
        float arrowAngle;
        /// <summary>
        /// Starts dormant so a new icon counts as free in the owner's pool.
        /// </summary>
        SwarmIconState swarmIconState = SwarmIconState.dormant;
        event EventHandler<GenericArgs> doneEvent;

        public SwarmIcon(EventHandler<GenericArgs> donevent)
        {
            doneEvent = donevent;
        }

        public bool isDormant
        {
            get { return swarmIconState == SwarmIconState.dormant;}
        }

        public void Activate(int start, int end, float transTime, GeoScape geoscape)
        {
            this.transitionMax = transTime;
            this.startTerritory = start;
            this.endTerritory = end;
            this.transition = 0f;
            this.swarmIconState = SwarmIconState.active;

            //calculate arrow angle
            Vector2 a = Helpers.GetCoordsFromWorld((float)geoscape.Territories[this.startTerritory].CapitalPosition.X, (float)geoscape.Territories[this.startTerritory].CapitalPosition.Y);
            Vector2 b = Helpers.GetCoordsFromWorld((float)geoscape.Territories[this.endTerritory].CapitalPosition.X, (float)geoscape.Territories[this.endTerritory].CapitalPosition.Y);
            this.arrowAngle = Helpers.GetVectorAngle(a, b);
            
        }

        public void Update( float elapsedTime)
        {
            if (this.swarmIconState == SwarmIconState.dormant) return;

            // The progress step comes from the elapsed time and the travel time given to Activate.
            transition = Helpers.Clamp(this.transition + Helpers.GetDelta(elapsedTime, this.transitionMax));
            if (transition >= 1f)
            {

                // Marked dormant before the handler runs, so the handler can reuse this icon for a
                // new swarm in the same call.
                this.swarmIconState = SwarmIconState.dormant;
                if (this.doneEvent != null)
                {
                    GenericArgs g = new GenericArgs();
                    g.int01 = this.endTerritory;
                    g.int02 = 1; //assigned by ownerclass
                    this.doneEvent(this, g);
                }
            }
        }

        public void Draw(GeoScape ownerGeoscape)
        {

            if (this.swarmIconState == SwarmIconState.dormant) return;

            Vector2 a = Helpers.GetCoordsFromWorld((float)(ownerGeoscape.Territories[this.startTerritory].CapitalPosition.X * Constants.TILESIZE)
                , (float)(ownerGeoscape.Territories[this.startTerritory].CapitalPosition.Y * Constants.TILESIZE));

            Vector2 b = Helpers.GetCoordsFromWorld((float)(ownerGeoscape.Territories[this.endTerritory].CapitalPosition.X * Constants.TILESIZE)
                , (float)(ownerGeoscape.Territories[this.endTerritory].CapitalPosition.Y * Constants.TILESIZE));

            // Position eases along smoothstep, while the fade below uses raw progress.
            Vector2 position = Helpers.Lerp(a, b, Helpers.smoothstep(this.transition));


            //alpha change
            float alpha = 1f;
            // The fade factor ramps from 0 to 1 over the first 30% and from 1 to 0 over the last
            // 30%. For example, progress .15 gives .5, and .85 gives (.85 - .7) / .3 = .5.
            float localTransition = this.transition;
            float upFraction = .3f;
            if (this.transition < upFraction)
            {
                float invNormal = 1 / upFraction;
                localTransition = this.transition * invNormal;
                alpha = Helpers.Lerp(0, 1f, localTransition);
               
            }
            float downFraction = .7f;
            if (this.transition > downFraction)
            {
                localTransition = this.transition - downFraction;
                float invNormal = 1 / (1 - downFraction);
                localTransition = localTransition * invNormal;
                alpha = Helpers.Lerp(1f, 0, localTransition);
            }

			// Rotation is the negated angle plus about pi, and the fade factor is passed as the
			// last draw argument.
			Assets.screenManager.drawmanager.Draw(Sprites.menu.arrow, position, Color.White, -this.arrowAngle + 3.14f, alpha);
        }



    }
}
