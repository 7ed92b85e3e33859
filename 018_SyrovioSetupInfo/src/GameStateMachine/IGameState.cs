using Microsoft.Xna.Framework;

namespace Shared.GameStateMachine
{
    /// <summary>
    /// A state of the game state machine (menu, game...): loads its content once, is activated and
    /// deactivated as the machine changes to and from it, and is updated and rendered while active.
    /// </summary>
    public interface IGameState
    {
        bool Active { get; }
        bool StateFinished { get; }
        bool ContentReady { get; }

        void LoadContent(ILoadingProgressMgr loadingProgressMgr);
        void UnloadContent();
        void Activate(ILoadingProgressMgr loadingProgressMgr);
        void Deactivate(ILoadingProgressMgr loadingProgressMgr);
        void Update(GameTime gameTime);
        void Render(float timeElapsedInSecs);
    }
}
