namespace Shared.GameStateMachine
{
    /// <summary>
    /// Progress of a loading task, from 0 to 100.
    /// </summary>
    public interface ILoadingProgressMgr
    {
        float FinishPercentage { get; }
    }
}
