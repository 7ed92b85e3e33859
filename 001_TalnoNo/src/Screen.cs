using System;

namespace TalnoNo
{
    /// <summary>
    /// Base of every screen on the ScreenManager's stack. A screen fades in over
    /// transitionOnTime (Transition 0 to 1), is active, and after ExitScreen fades out over
    /// transitionOffTime (Transition back to 0) and is deactivated; the ScreenManager then calls
    /// Exited and drops it. KillScreen deactivates it at once.
    /// </summary>
    public class Screen
    {
        private ScreenManager screenManager;
        private ScreenState state = ScreenState.TransitionOn;
        private float transition = 0f;

        /// <summary>
        /// Seconds the fade-in and the fade-out take; 0 means at once.
        /// </summary>
        public float transitionOnTime = 0.25f;
        public float transitionOffTime = 0.25f;

        public Screen()
        {
        }

        public ScreenManager ScreenManager
        {
            get { return screenManager; }
        }

        public ScreenState State
        {
            get { return state; }
        }

        /// <summary>
        /// 0 = hidden, 1 = fully shown. The ScreenManager only gives input to the top screen once
        /// this is 1.
        /// </summary>
        public float Transition
        {
            get { return transition; }
        }

        public void SetScreenManager(ScreenManager manager)
        {
            screenManager = manager;
        }

        /// <summary>
        /// Removes the screen at the end of this frame, without the fade-out.
        /// </summary>
        public void KillScreen()
        {
            state = ScreenState.Deactivated;
        }

        /// <summary>
        /// Starts the fade-out; the screen is removed when it has faded.
        /// </summary>
        public virtual void ExitScreen()
        {
            if (state == ScreenState.Deactivated)
                return;
            if (transitionOffTime <= 0)
            {
                transition = 0;
                state = ScreenState.Deactivated;
                return;
            }
            state = ScreenState.TransitionOff;
        }

        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Called once when the ScreenManager drops the deactivated screen.
        /// </summary>
        public virtual void Exited()
        {
        }

        public virtual void Update(float elapsedTime)
        {
            switch (state)
            {
                case ScreenState.TransitionOn:
                    if (transitionOnTime <= 0)
                        transition = 1;
                    else
                        transition = Math.Min(1f, transition + elapsedTime / transitionOnTime);
                    if (transition >= 1)
                        state = ScreenState.Active;
                    break;
                case ScreenState.Active:
                    transition = 1;
                    break;
                case ScreenState.TransitionOff:
                    if (transitionOffTime <= 0)
                        transition = 0;
                    else
                        transition = Math.Max(0f, transition - elapsedTime / transitionOffTime);
                    if (transition <= 0)
                        state = ScreenState.Deactivated;
                    break;
            }
        }

        public virtual void UpdateInput(float elapsedTime, InputManager inputManager)
        {
        }

        public virtual void Draw(float elapsedTime)
        {
        }

        public virtual void DrawMouseCursor(float elapsedTime)
        {
        }

        /// <summary>
        /// Lays the menu items out again for the current video size (after a window change or when
        /// focus returns).
        /// </summary>
        public virtual void PositionMenuItems()
        {
        }

        public virtual void LostFocus()
        {
        }
    }
}
