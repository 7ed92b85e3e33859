/*
 * Names profiler statistics; LastTime and Average share the values of LastTickTime and
 * AverageTime.
 */
namespace Shared.Graphics
{
    public enum ProfilerMetrics
    {
        LastTickTime,
        AverageTime,
        MinTime,
        MaxTime,

        LastTime = LastTickTime,
        Average = AverageTime
    }

}
