/*
 * Plays the date card between turns. Activation advances game time, hides hover drawing and
 * recenters the camera. Each input frame then steps a state machine through fade-in, a short
 * delay, the date display and fade-out, and raises the done event at the end. Every state measures
 * progress with stateTransition, which climbs from 0 to 1 at a rate set by that state's duration
 * constant and is zeroed at each change. Draw reads backFadeTransition, dateTransition and
 * fontSizeOffset to dim the screen and render the month, year and crest.
 */
using System;

using SFML;
using SFML.Graphics;
using SFML.Window;

namespace TalnoNo
{
    class CalendarMode : ControlMode
    {
        /// <summary>
        /// The durations are passed to Helpers.GetDelta; FONTGROWSPEED is instead added per unit of
        /// elapsed time.
        /// </summary>
        const float FADETIME = 0.3f;
        const float DELAYTIME = .15f;
        const float SHOWTIME = 6.0f;
        const float FONTGROWSPEED = .15f;
        const float DATEFADEINTIME = 0.2f;

        enum CalendarModeState
        {
            fadeIn,
            dateDelay,
            showDate,
            fadeOut,
            done
        }

        GeoScape ownerGeoscape;
        float backFadeTransition;
        float stateTransition;
        float fontSizeOffset;
        float dateTransition;
        CalendarModeState calendarModeState;

        /// <summary>
        /// Raised when fadeOut completes, with the handler given to the constructor.
        /// </summary>
        event EventHandler<GenericArgs> onDone;

        public CalendarMode(GeoScape geoscape, EventHandler<GenericArgs> doneEvent)
        {
            this.ownerGeoscape = geoscape;
            this.onDone += doneEvent;
        }

        public override void Activate(int playerIndex, GenericArgs e)
        {
            ownerGeoscape.SetHoverDraw(false);

            this.calendarModeState = CalendarModeState.fadeIn;
            backFadeTransition = 0;
            stateTransition = 0;
            fontSizeOffset = 0;

            // TimeAdvance runs before any drawing, so DrawDate shows the month and year already
            // advanced.
            ownerGeoscape.TimeAdvance();

            ownerGeoscape.camera1.ChoreoMoveTo(ownerGeoscape.Regions.GetLength(0) / 2 * Constants.TILESIZE,
                     ownerGeoscape.Regions.GetLength(1) / 2 * Constants.TILESIZE, 1f, 1f, false);
        }

        protected override void UpdateInput(float elapsedTime, InputManager inputManager, int cursorX, int cursorY, World world)
        {
            // fadeIn is tested with a plain if, so the frame that finishes it also runs dateDelay;
            // the later states form an else-if chain and advance at most one state per frame.
            if (this.calendarModeState == CalendarModeState.fadeIn)
            {
                backFadeTransition = Helpers.Clamp(backFadeTransition + Helpers.GetDelta(elapsedTime, FADETIME));
                stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, FADETIME));
                if (stateTransition >= 1f)
                {
                    stateTransition = 0f;
                    calendarModeState = CalendarModeState.dateDelay;
                }
            }

            if (this.calendarModeState == CalendarModeState.dateDelay)
            {
                stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, DELAYTIME));
                if (stateTransition >= 1f)
                {
                    stateTransition = 0f;
                    calendarModeState = CalendarModeState.showDate;
                }
            }
            else if (this.calendarModeState == CalendarModeState.showDate)
            {
                stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, SHOWTIME));
                dateTransition = Helpers.Clamp(dateTransition + Helpers.GetDelta(elapsedTime, DATEFADEINTIME));
                // fontSizeOffset keeps growing through showDate and fadeOut with no cap. After 6
                // time units it is about .9, giving a text scale near 4.9 and a crest scale near
                // 1.16, with the crest lifted about 18 pixels.
                fontSizeOffset += FONTGROWSPEED * elapsedTime;
                if (inputManager.MouseLeftClick)
                {
                    // A click forces the transition to 1, so showDate hands over to fadeOut in
                    // this same frame.
                    stateTransition = 1f;
                }
                if (stateTransition >= 1f)
                {
                    stateTransition = 0f;
                    calendarModeState = CalendarModeState.fadeOut;
                }
            }
            else if (this.calendarModeState == CalendarModeState.fadeOut)
            {
                backFadeTransition = Helpers.Clamp(backFadeTransition - Helpers.GetDelta(elapsedTime, FADETIME));
                dateTransition = Helpers.Clamp(dateTransition - Helpers.GetDelta(elapsedTime, FADETIME));
                stateTransition = Helpers.Clamp(stateTransition + Helpers.GetDelta(elapsedTime, FADETIME));
                fontSizeOffset += FONTGROWSPEED * elapsedTime;
                if (stateTransition >= 1f)
                {
                    stateTransition = 0f;
                    calendarModeState = CalendarModeState.done;
                    // The null check covers a mode constructed without a handler.
                    if (onDone != null) onDone(this, new GenericArgs());
                }
            }
            
        }

        public override void Draw(float elapsedTime)
        {
            Assets.screenManager.drawmanager.DrawFade(Helpers.fadeColor(new Color(0, 0, 0, 192), backFadeTransition));
            DrawDate();
        }

        private void DrawDate()
        {
            string month = Helpers.GetMonthName(ownerGeoscape.DateMonth).ToUpper();
            string year = ownerGeoscape.DateYear.ToString();
            string date = string.Format("{0} {1}", month, year);

            Vector2 screenCenter = Helpers.GetScreenCenter();
            screenCenter.Y -= 50f;
            Color textColor = Helpers.fadeColor(Color.White, dateTransition);
            Vector2 crestPos = screenCenter + new Vector2(0f, -60f);
            crestPos.Y -= fontSizeOffset * 20f;

            Assets.screenManager.drawmanager.Draw(Sprites.menu.nuevosCrest, crestPos, textColor,
    				             0f, .8f + (fontSizeOffset * .4f));

            Assets.screenManager.drawmanager.DrawString(Assets.Fonts.accid099, date, screenCenter, textColor, 0f, TextAlign.CenterCenter, 4f + fontSizeOffset);
        }
    }
}
