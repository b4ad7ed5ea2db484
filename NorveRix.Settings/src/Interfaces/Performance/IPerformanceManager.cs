/*
 * Contract for a performance manager that exposes tuning values, a performance level and a
 * settable efficient-import switch. It raises property-change notifications and two dedicated
 * events. Update takes a PerformanceOptions object. GetParallelOptionsForMaxThreads returns
 * ParallelOptions bound to the caller's cancellation token.
 */
using System.ComponentModel;

using NorveRix.Settings.Enumerations;
using NorveRix.Settings.Performance;

namespace NorveRix.Settings.Interfaces.Performance;

public interface IPerformanceManager : INotifyPropertyChanged
{
    event EventHandler EfficientImportChanged;

    event EventHandler PerformanceLevelChanged;

    int BatchSize { get; }

    TimeSpan CacheEvictionDuration { get; }

    TimeSpan CharacterCacheStaggerTime { get; }

    int FocusHistorySize { get; }

    int MaximumThreads { get; }

    int MisakaNetworkBatchSize { get; }

    int MisakaNetworkImageBatchSize { get; }

    PerformanceLevels PerformanceLevel { get; }

    TimeSpan ReconnectionCheckTime { get; }

    int RetrievedImageStorageSize { get; }

    TimeSpan SeiyuuCacheStaggerTime { get; }

    bool UseEfficientImport { get; set; }

    ParallelOptions GetParallelOptionsForMaxThreads(CancellationToken cancellationToken);

    void Update(PerformanceOptions performanceOptions);
}
