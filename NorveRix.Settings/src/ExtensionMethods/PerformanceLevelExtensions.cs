/*
 * Maps each performance level to fixed tuning values: batch size, focus history length, thread
 * count and cache eviction time, all rising with the level. A value outside the four named members
 * falls back to the Low figures, except the thread count, which falls back to the High figure.
 */
using NorveRix.Settings.Enumerations;

namespace NorveRix.Settings.ExtensionMethods;

public static class PerformanceLevelExtensions
{
    /// <summary>
    /// Sizes grow tenfold from Low to Extreme, from 2500 up to 25000.
    /// </summary>
    public static int GetBatchSizeForLevel(this PerformanceLevels level)
    {
        return level switch
               {
                   PerformanceLevels.Low     => 2500,
                   PerformanceLevels.Medium  => 5000,
                   PerformanceLevels.High    => 10000,
                   PerformanceLevels.Extreme => 25000,
                   _                         => 2500
               };
    }


    /// <summary>
    /// Ranges from 100 entries at Low to 1000 at Extreme.
    /// </summary>
    public static int GetMaximumSizeOfFocusHistory(this PerformanceLevels level)
    {
        return level switch
               {
                   PerformanceLevels.Low     => 100,
                   PerformanceLevels.Medium  => 250,
                   PerformanceLevels.High    => 500,
                   PerformanceLevels.Extreme => 1000,
                   _                         => 100
               };
    }
    

    /// <summary>
    /// Only High, Extreme and the fallback depend on the machine. On 8 processors, High gives 4 and
    /// Extreme 8. Integer division gives 0 at High on a single-processor machine.
    /// </summary>
    public static int GetThreadCountsForLevel(this PerformanceLevels level)
    {
        return level switch
               {
                   PerformanceLevels.Low     => 1,
                   PerformanceLevels.Medium  => 2,
                   PerformanceLevels.High    => Environment.ProcessorCount / 2,
                   PerformanceLevels.Extreme => Environment.ProcessorCount,
                   _                         => Environment.ProcessorCount / 2
               };
    }

    /// <summary>
    /// Minutes are chosen first and converted once at the end, so Extreme's 180 becomes a
    /// three-hour TimeSpan.
    /// </summary>
    public static TimeSpan GetTimespanForCacheEviction(this PerformanceLevels level)
    {
        var timeInMinutes = level switch
                            {
                                PerformanceLevels.Low     => 10,
                                PerformanceLevels.Medium  => 30,
                                PerformanceLevels.High    => 60,
                                PerformanceLevels.Extreme => 180,
                                _                         => 10
                            };

        return TimeSpan.FromMinutes(timeInMinutes);
    }
}
