/*
 * Counts down alternating day and night phases and drives the sky color, the cricket sound loop
 * and an on-screen clock from that countdown. The constructor starts a daytime phase; once
 * Activate is called, Update subtracts frame time, and when the count reaches zero it flips the
 * phase, raises the night event on the day-to-night flip only, and reloads the new phase's length.
 * GetSkyColor is not a pure query: in the last seconds of each phase it switches the crickets on
 * or off, and Update then fades the loop's volume in or out.
 */
using System;
using SFML.Graphics;
using SFML.Audio;

namespace TalnoNo
{
    public class CityTimer
    {
        /// <summary>
        /// Length in seconds of the sky blend at the end of each phase, from day to night and from
        /// night back to the day color.
        /// </summary>
        const int DAYTRANSITIONTIME = 3;
        const int CRICKETLOOP_VOLUMERAMPTIME = 10;

        enum TimeState { daytime, nighttime };

        /// <summary>
        /// Seconds left in the current phase. SetTime overwrites it without changing the phase.
        /// </summary>
        float currentTime;
        bool isActive;

        Sound cricketLoop;
        /// <summary>
        /// Volume factor set by PlayCrickets and moved by Update; it is multiplied into the loop's
        /// final volume.
        /// </summary>
        float cricketVolume;
        /// <summary>
        /// True while the crickets should fade in; false makes Update fade them out and stop the
        /// loop once the factor reaches 0.
        /// </summary>
        bool cricketActive;
        
        TimeState timeState;

        float timeModifier;

        #region Events
        event EventHandler<EventArgs> nightEvent;
        #endregion

        public bool IsNighttime
        {
            get
            {
                return (timeState == TimeState.nighttime);
            }
        }

        /// <summary>
        /// One-shot latches so the night sound and the crickets start only once per evening, and
        /// the crickets are turned off only once per morning; each phase re-arms the other's latch.
        /// </summary>
        bool hasPlayedNightTransition;
        bool hasPlayedMorningTransition;

        public CityTimer(EventHandler<EventArgs> nightevent, float modifier)
        {
            timeModifier = modifier;
            // timeState defaults to daytime here, so the first phase is a day.
            currentTime = GetDaySeconds();

            nightEvent = nightevent;

            // The loop may be null if the sound is not found, so every later use checks for null
            // first.
            cricketLoop = Assets.screenManager.audiomanager.GetSound("crickets");
            if (cricketLoop != null)
            {
                cricketLoop.Loop = true;
            }
        }

        /// <summary>
        /// Turns off cricket sounds
        /// </summary>
        public void DoVictoryCleanup()
        {
            if (cricketLoop != null)
            {
                cricketActive = false;
                cricketLoop.Stop();
            }            
        }


        private int GetDaySeconds()
        {
            // Reads the current timeState, so calling it just after the phase flips in Update
            // returns the new phase's length; the cast to int drops any fraction.
            if (timeState == TimeState.daytime)
            {
                return (int)(Constants.DAYTIME_SECONDS * timeModifier);                
            }
            else
            {
                return (int)(Constants.NIGHTTIME_SECONDS * timeModifier);                
            }
        }

        public float GetTimeFloat()
        {
            return currentTime;
        }

        public string GetTime()
        {
            try
            {
                // For example, 75 seconds gives "1:15". The format shows no hours, and a negative
                // time makes the DateTime constructor throw, which the catch turns into an empty
                // string.
                TimeSpan timeSpan = TimeSpan.FromSeconds(currentTime);
                DateTime dt = new DateTime(timeSpan.Ticks);
                string text = dt.ToString("m:ss");
                return text;
            }
            catch 
            {
                return string.Empty;
            }
        }

        public void SetTime(int time)
        {
            currentTime = time;
        }

        public void Activate()
        {
            isActive = true;            
        }

        public void Deactivate()
        {
            isActive = false;
        }

        private void PlayCrickets()
        {            
            // The volume restarts at 0, so the loop fades in each night instead of jumping to full
            // volume.
            cricketVolume = 0;            
            cricketActive = true;
        }

        public void Update(float elapsedTime)
        {
            // The cricket fade runs before the isActive check, so it goes on while the countdown
            // is paused.
            if (cricketLoop != null)
            {
                if (cricketActive)
                {
                    cricketVolume = Helpers.Transition(elapsedTime, cricketVolume, CRICKETLOOP_VOLUMERAMPTIME);
                    if (cricketLoop.Status != SoundStatus.Playing)
                    {
                        cricketLoop.Play();
                    }
                }
                else
                {
                    // The fade-out passes a negated rate scaled by 0.3 rather than the fade-in
                    // value.
                    cricketVolume = Helpers.Transition(elapsedTime, cricketVolume, -CRICKETLOOP_VOLUMERAMPTIME * 0.3f);
                    // The loop is stopped only once the fade has reached 0, so it dies out rather
                    // than cutting off.
                    if (cricketVolume <= 0)
                    {
                        if (cricketLoop.Status == SoundStatus.Playing)
                        {
                            cricketLoop.Stop();
                        }
                    }
                }

                cricketLoop.Volume = Constants.optionsData.soundVolume * cricketVolume * Constants.systemVolumeModifier;
            }

            if (!isActive) return;
            

            currentTime -= elapsedTime;

            // Only a count at or below zero flips the phase; any overshoot below zero is discarded
            // when the length is reloaded.
            if (currentTime <= 0)
            {                                
                if (timeState == TimeState.daytime)
                {
                    timeState = TimeState.nighttime;
                    // Only the day-to-night flip raises an event; the morning flip plays the
                    // rooster sound instead.
                    if (nightEvent != null) { nightEvent(this, new EventArgs()); }
                }
                else
                {
                    timeState = TimeState.daytime;
                    
                    Assets.screenManager.audiomanager.PlaySound("rooster1");
                    cricketActive = false;
                }

                currentTime = GetDaySeconds();
            }            
        }

        public Color GetSkyColor()
        {
            Color still = new Color(170, 224, 255);
            Color victory = new Color(255, 160, 0);
            Color nightTime1 = new Color(0, 20, 35);
            Color nightTime2 = new Color(0, 48, 80);

            if (timeState == TimeState.nighttime)
            {
                // Outside the final blend window, lerp runs from 0 at the start of the phase to 1
                // when DAYTRANSITIONTIME seconds remain. For a 63-second phase at 33 seconds left:
                // (33 - 3) / 60 = 0.5, so 1 - 0.5 = 0.5, halfway between the two colors.
                if (currentTime > DAYTRANSITIONTIME)
                {
                    float lerp = currentTime - DAYTRANSITIONTIME;
                    lerp /= (GetDaySeconds() - DAYTRANSITIONTIME);
                    lerp = Helpers.Clamp(1 - lerp);

                    return Helpers.Lerp(nightTime1, nightTime2, lerp);
                }
                else
                {
                    // The crickets are turned off at the start of the last seconds of night,
                    // before the phase flips in Update.
                    if (hasPlayedMorningTransition == false)
                    {
                        hasPlayedMorningTransition = true;
                        cricketActive = false;
                    }

                    // With 3 seconds left lerp is 0, at 0 seconds it is 1, so the sky reaches the
                    // day color just as the phase flips.
                    float lerp = currentTime / DAYTRANSITIONTIME;
                    lerp = Helpers.Clamp(1 - lerp);

                    return Helpers.Lerp(nightTime2, still, lerp);
                }
            }
            else
            {

                if (currentTime > DAYTRANSITIONTIME)
                {
                    float lerp = currentTime - DAYTRANSITIONTIME;
                    lerp /= (GetDaySeconds() - DAYTRANSITIONTIME);
                    lerp = Helpers.Clamp(1 - lerp);

                    // Re-arms the evening latch for the next time the day enters its final
                    // seconds.
                    hasPlayedNightTransition = false;

                    return Helpers.Lerp(still, victory, lerp);
                }
                else
                {
                    if (hasPlayedNightTransition == false)
                    {
                        hasPlayedNightTransition = true;
                        // The night sound and crickets start in the last DAYTRANSITIONTIME seconds
                        // of daytime, before Update raises the night event.
                        Assets.screenManager.audiomanager.PlaySound("nighttransition");
                        PlayCrickets();
                        hasPlayedMorningTransition = false;
                    }

                    float lerp = currentTime / DAYTRANSITIONTIME;
                    lerp = Helpers.Clamp(1 - lerp);

                    return Helpers.Lerp(victory, nightTime1, lerp);
                }
            }           
        }

        public void Draw()
        {
            // The icon and glow sit 35 pixels left of the top-center point, and the clock text 18
            // pixels left of it.
            Vector2 baseTextPosition = new Vector2(Constants.optionsData.VideoWidth / 2, 15);


            if (timeState == TimeState.daytime)
            {
                float pulse = 2 + Helpers.Pulse(0.5f, 4);
                Assets.screenManager.drawmanager.Draw(Sprites.particles.glow16,
                    baseTextPosition + new Vector2(-35, 0),
                    new Color(255, 200, 0, 160), 0, pulse);

                Assets.screenManager.drawmanager.Draw(Sprites.menu.sun,
                    baseTextPosition + new Vector2(-35, 0),
                    Color.White, 0, 1);
            }
            else
            {
                // The night glow uses a larger base scale than the day glow.
                float pulse = 2.5f + Helpers.Pulse(0.5f, 4);
                Assets.screenManager.drawmanager.Draw(Sprites.particles.glow16,
                    baseTextPosition + new Vector2(-35, 0),
                    new Color(0, 160, 255, 192), 0, pulse);

                Assets.screenManager.drawmanager.Draw(Sprites.menu.moon,
                    baseTextPosition + new Vector2(-35, 0),
                    Color.White, 0, 1);
            }

            

            // This repeats GetTime's formatting; a time that cannot be formatted draws no text.
            try
            {
                TimeSpan timeSpan = TimeSpan.FromSeconds(currentTime);
                DateTime dt = new DateTime(timeSpan.Ticks);
                string text = dt.ToString("m:ss");

                Assets.screenManager.drawmanager.DrawString(Assets.Fonts.din027, text, baseTextPosition + new Vector2(-18, -5), Color.White, 0, TextAlign.leftCenter, 0.9f);
            }
            catch { }
        }
    }
}
