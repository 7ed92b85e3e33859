/*
 * A map unit driven by a per-frame state machine. It waits in Orders until GotoDestination sends
 * it out, then passes through MoveToDestination, WaitingAtDestination and ReturnToHeadquarters,
 * each running on a 0-to-1 timer, until it rests Dormant. UpdateBaseInput is the single driver: it
 * fades activeTransition in or out on every call, but advances the trip and recomputes the
 * position only while the unit is active. Positions are kept in tile units and converted to pixels
 * by TILESIZE, with the trip bowed into an arc. SetInfo must run before GotoDestination, and the
 * arrival, arrival-done and done handlers are raised as the states change, while subclasses fill
 * in UpdateInput, Draw2D and the reset hooks.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    public class Zeppelin
    {
        public enum ZeppelinState
        {
            Orders,
            MoveToDestination,
            WaitingAtDestination,
            ReturnToHeadquarters,
            Dormant

        }

        GeoScape geoScape;
        ZeppelinState zepState;
        protected SpriteData image;
        float activeTransition = 0;
        Vector2 position;
        /// <summary>
        /// Base and destination are in tile units and position holds pixels, so both are multiplied
        /// by TILESIZE when interpolated.
        /// </summary>
        Vector2 basePosition;
        Vector2 destinationPosition;
        /// <summary>
        /// Trip progress climbs from 0 toward 1 on the way out, stays at 1 while waiting, and falls
        /// back to 0 on the return, so one value drives both legs.
        /// </summary>
        float positionTransition = 0f;
        float waitTransition = 0f;
        protected string name, typeName;
        int altitude = 512;
        protected int drawLength = 64;
        protected int drawWidth = 64;
        GeoControlMode geocontrolmode;

        /// <summary>
        /// Set once the return sound plays so it is heard once per return; cleared when waiting
        /// ends.
        /// </summary>
        bool hasPlayedReturnSound = false;

        public GeoScape geoscape
        {
            get { return geoScape; }
        }

        public ZeppelinState ZepState
        {
            get { return this.zepState; }
        }

        public bool IsInOrderMode
        {
            get
            {
                return zepState == ZeppelinState.Orders;
            }
        }

        public float ActiveTransition
        {
            get { return activeTransition; }
        }

        public Vector2 Position
        {
            get { return position; }
        }

        public string Name
        {
            get { return name; }
        }

        public string TypeName
        {
            get { return typeName; }
        }

        public GeoControlMode geoControlMode
        {
            get { return geocontrolmode; }
        }

        /// <summary>
        /// Has to be called before GotoDestination, which clears dark tiles on the stored control
        /// mode.
        /// </summary>
        public void SetInfo(GeoScape geo, GeoControlMode geocontrol)
        {
            this.geoScape = geo;
            this.geocontrolmode = geocontrol;
        }

        event EventHandler<EventArgs> OnArrival;
        event EventHandler<EventArgs> OnArrivalDone;
        protected event EventHandler<EventArgs> OnDone;

        /// <summary>
        /// Plain assignment replaces any handler set earlier instead of adding another.
        /// </summary>
        public void SetDoneEvent(EventHandler<EventArgs> eventName)
        {
            this.OnDone = eventName;
        }

        public void OnDoneEvent()
        {
            if (this.OnDone == null) return;

            EventArgs e = new EventArgs();
            this.OnDone(this, e);
        }

        public void SetBasePosition(float x, float y)
        {
            this.basePosition = new Vector2(x, y);
            // The pixel position is set at once so drawing before the first update already shows
            // the unit at its base.
            this.position = new Vector2(x * Constants.TILESIZE, y * Constants.TILESIZE);
        }

        public void SetName(string zepname)
        {
            this.name = zepname;
        }

        public void UpdateBaseInput(float elapsedTime, InputManager inputManager, bool isActive)
        {
            // The fade runs whether or not the unit is active, so it keeps easing out after the
            // unit stops being the active one.
            if (isActive)
            {
                activeTransition = Helpers.Clamp(activeTransition + Helpers.GetDelta(elapsedTime, .6f));
            }
            else
            {
                activeTransition = Helpers.Clamp(activeTransition - Helpers.GetDelta(elapsedTime, .6f));
            }

            // Trip timers only advance while active; an inactive unit is frozen mid-route and its
            // position is not recomputed.
            if (!isActive) return;

            if (zepState == ZeppelinState.Orders)
            {
                UpdateInput(elapsedTime, inputManager, isActive);
            }
            else if (zepState == ZeppelinState.MoveToDestination)
            {
                positionTransition = Helpers.Clamp(positionTransition + Helpers.GetDelta(elapsedTime, Constants.ZEPMOVETIME));
                if (positionTransition >= 1)
                {
                    if (this.OnArrival != null)
                    {
                        this.OnArrival(this, new EventArgs());
                    }
                    // waitTransition restarts at 0 so each stop runs its wait timer from the
                    // beginning.
                    zepState = ZeppelinState.WaitingAtDestination;
                    waitTransition = 0f;
                }
            }
            else if (zepState == ZeppelinState.WaitingAtDestination)
            {
                waitTransition = Helpers.Clamp(waitTransition + Helpers.GetDelta(elapsedTime, Constants.ZEPWAITTIME));
                if (waitTransition >= 1)
                {
                    if(this.OnArrivalDone != null)
                    {
                        this.OnArrivalDone(this, new EventArgs());
                    }
                    // From here positionTransition runs back down from 1, retracing the outbound
                    // path in reverse.
                    zepState = ZeppelinState.ReturnToHeadquarters;
                    hasPlayedReturnSound = false;
                }
            }
            else if (zepState == ZeppelinState.ReturnToHeadquarters)
            {
                if (!hasPlayedReturnSound)
                {
                    hasPlayedReturnSound = true;
                    Assets.screenManager.audiomanager.PlaySound("zepreturn", Helpers.RandFloat(.9f, 1.1f));
                }
                // Uses the same ZEPMOVETIME step as the outbound leg, so for equal frame times the
                // return mirrors the trip out.
                positionTransition = Helpers.Clamp(positionTransition - Helpers.GetDelta(elapsedTime, Constants.ZEPMOVETIME));
                if (positionTransition <= 0)
                {
                    // Dormant hides the unit in Draw3D and DrawLines; ResetToReadyState moves it
                    // back to Orders.
                    zepState = ZeppelinState.Dormant;
                    positionTransition = 0f;
                    if (this.OnDone != null)
                    {
                        this.OnDone(this, new EventArgs());
                    }
                }
            }

            // Position is rebuilt from positionTransition on every active frame, even in Orders or
            // Dormant, where the transition is 0 and the unit sits at its base. smoothstep eases
            // the start and end of the trip.
            float smoothT = Helpers.smoothstep(positionTransition);
            position.X = Helpers.Lerp(basePosition.X * Constants.TILESIZE, destinationPosition.X * Constants.TILESIZE, smoothT);
            position.Y = Helpers.Lerp(basePosition.Y * Constants.TILESIZE, destinationPosition.Y * Constants.TILESIZE, smoothT);

            // The sine bow adds up to 256 pixels to both axes at mid-trip: at smoothT 0.5 both X
            // and Y shift by 256, while at 0 and 1 the offset is zero, so the endpoints are
            // unchanged.
            position.Y += 256f * (float)Math.Sin((smoothT) * Math.PI);
            position.X += 256f * (float)Math.Sin((smoothT) * Math.PI);
        }

        /// <summary>
        /// Starts a trip from the base to a destination given in tile units. The two handlers
        /// replace any from an earlier trip, and the sound gets a random factor between .9 and 1.1
        /// each trip.
        /// </summary>
        public void GotoDestination(Vector2 destination, EventHandler<EventArgs> eventName, EventHandler<EventArgs> doneName)
        {
            this.geocontrolmode.ClearDarkTiles();
            this.destinationPosition = destination;
            this.zepState = ZeppelinState.MoveToDestination;
            this.OnArrival = eventName;
            this.OnArrivalDone = doneName;
            Assets.screenManager.audiomanager.PlaySound("zepmove",Helpers.RandFloat(.9f,1.1f));
        }

        public virtual void UpdateInput(float elapsedTime, InputManager inputManager, bool isActive)
        {
            //implement in child class
        }
        /// <summary>
        /// Subclasses override these; the base Activate only restarts the fade, and the base reset
        /// only puts the unit back in Orders.
        /// </summary>
        public virtual void Activate()
        {
            //implement in child class
            this.activeTransition = 0;
        }
        public virtual void ResetToReadyState()
        {
            //implement in child class
            this.zepState = ZeppelinState.Orders;
        }

        public virtual void Draw(bool isActive)
        {
            Draw2D();
        }
        /// <summary>
        /// Draws a marker circle and a line at the unit's position running from height 2 up to
        /// altitude; skipped while Dormant.
        /// </summary>
        public virtual void DrawLines(bool isActive)
        {
            if (zepState == ZeppelinState.Dormant) { return; }
            Assets.screenManager.drawmanager.DrawLineCircle(position.X,
                position.Y, 2,35f, 8, Constants.GEOZEPPELINCOLOR);
            Assets.screenManager.drawmanager.DrawLine(position.X, position.Y, 2, position.X, position.Y, altitude, Constants.GEOZEPPELINCOLOR, Constants.GEOZEPPELINCOLOR);
        }

        public virtual void Draw2D()
        {
            //implement in child class            
        }
        /// <summary>
        /// Draws the image as a poly at altitude 512, the same height the line in DrawLines
        /// reaches.
        /// </summary>
        public virtual void Draw3D()
        {
            if (zepState == ZeppelinState.Dormant) { return; }
            Assets.screenManager.drawmanager.DrawPoly(position.X, position.Y, altitude, 0f, 0f, drawLength, drawWidth, 0f, image, Cardinal.north, Color.White);
        }
    }
}
