using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Shared.GameStateMachine
{
    /// <summary>
    /// Holds the game states and the active one; hands loading, updating and rendering on to them.
    /// </summary>
    public class GameStateMachine
    {
        protected List<IGameState> states = new List<IGameState>();
        protected IGameState activeState = null;

        public IGameState ActiveState
        {
            get { return activeState; }
        }

        protected void AddState(IGameState state)
        {
            if (state != null && !states.Contains(state))
                states.Add(state);
        }

        /// <summary>
        /// Loads every state, each in its share of the progress.
        /// </summary>
        public virtual void LoadContent(ILoadingProgressMgr loadingProgressMgr)
        {
            for (int i = 0; i < states.Count; ++i)
            {
                float from = 100.0f * i / states.Count;
                float to = 100.0f * (i + 1) / states.Count;
                states[i].LoadContent(NestedLoadingProgressMgr.StartRange(loadingProgressMgr, from, to));
            }
            NestedLoadingProgressMgr.ReportPercentage(loadingProgressMgr, 100.0f);
        }

        public virtual void UnloadContent()
        {
            foreach (IGameState state in states)
                state.UnloadContent();
            activeState = null;
        }

        public virtual void Update(GameTime gameTime)
        {
            if (activeState != null)
                activeState.Update(gameTime);
        }

        public virtual void Render(float timeElapsedInSecs)
        {
            if (activeState != null)
                activeState.Render(timeElapsedInSecs);
        }

        /// <summary>
        /// Deactivates the active state and activates the new one (null leaves no state active).
        /// </summary>
        public virtual void ChangeState(IGameState newActiveState, ILoadingProgressMgr loadingProgressMgr)
        {
            if (activeState != null)
                activeState.Deactivate(loadingProgressMgr);

            activeState = newActiveState;

            if (activeState != null)
                activeState.Activate(loadingProgressMgr);
        }
    }
}
