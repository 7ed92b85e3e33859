/*
 * Plays a "splat" sound once after a delay. Activate arms it and restarts the transition, and
 * Update advances the transition each frame while active. When the transition reaches 1, Update
 * plays the sound with a random factor between 0.7 and 1.3 and returns to dormant.
 */
namespace TalnoNo
{
    class SplatSound
    {
        private enum SplatSoundState {dormant, active}
        private SplatSoundState splatSoundState;
        private float transition;
        private float delayTime;

        public SplatSound()
        {
            
        }

        public bool isActive
        {
            get { return splatSoundState == SplatSoundState.active; }
        }

        /// <summary>
        /// Calling this on an active instance restarts its delay from zero.
        /// </summary>
        public void Activate(float delay)
        {
            splatSoundState = SplatSoundState.active;
            delayTime = delay;
            transition = 0.0f;
        }

        /// <summary>
        /// Cancels a pending sound before it plays.
        /// </summary>
        public void Reset()
        {
            splatSoundState = SplatSoundState.dormant;
        }

        public void Update(float elapsedTime)
        {
            if (splatSoundState != SplatSoundState.active) return;
            transition = Helpers.Clamp(transition + Helpers.GetDelta(elapsedTime, delayTime));
            if (transition >= 1.0f)
            {
                Assets.screenManager.audiomanager.PlaySound("splat", Helpers.RandFloat(0.7f, 1.3f));
                splatSoundState = SplatSoundState.dormant;
            }
        }

    }
}
