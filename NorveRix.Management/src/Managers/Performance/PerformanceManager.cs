/*
 * Derives performance tuning values from the user's saved PerformanceOptions and keeps them
 * current as those options change. The constructor loads the persisted settings, copies them into
 * the injected options object, applies them through Update, and then subscribes to the options'
 * change events. A change of performance level re-runs Update, which recomputes every derived
 * value and raises PerformanceLevelChanged. A change of efficient import only copies that flag and
 * raises EfficientImportChanged. The _initializing flag keeps the constructor's own Update call
 * from raising the level event before the handlers are attached.
 */
using System;
using System.ComponentModel;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Settings.Enumerations;
using NorveRix.Settings.ExtensionMethods;
using NorveRix.Settings.Interfaces.Performance;
using NorveRix.Settings.Performance;
using PropertyChanged;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Managers.Performance;

[AutomaticContainerRegistration(typeof(IPerformanceManager), ServiceReuse.Singleton, AutoResolveAtStartup = true)]
public sealed class PerformanceManager : IPerformanceManager
{
    public PerformanceManager(PerformanceOptions performanceOptions, ISettingManager settingManager)
    {
        _initializing = true;
        
        var savedSettings = settingManager.LoadSettings<PerformanceOptions>(PerformanceOptions.SettingName);
        // When nothing is saved, the level falls back to Medium and efficient import to false.
        // Either way, the values are written onto the shared options object so that other holders
        // of it see the same settings.
        performanceOptions.PerformanceLevel = savedSettings?.PerformanceLevel ?? PerformanceLevels.Medium;
        performanceOptions.UseEfficientImport = savedSettings?.UseEfficientImport ?? false;
        
        Update(performanceOptions);
        
        // Subscribing only after the first Update means the initial load of saved values is not
        // treated as a user change.
        performanceOptions.PerformanceLevelChanged += PerformanceOptionsOnPerformanceLevelChanged;
        performanceOptions.EfficientImportChanged += PerformanceOptionsOnEfficientImportChanged;

        _initializing = false;
    }

    public event EventHandler? EfficientImportChanged;
    public event PropertyChangedEventHandler? PropertyChanged;
    public event EventHandler? PerformanceLevelChanged;
    public int BatchSize { get; private set; }
    public TimeSpan CacheEvictionDuration { get; private set; }
    public int FocusHistorySize { get; private set; }
    public int MaximumThreads { get; private set; }
    public int MisakaNetworkBatchSize { get; private set; }
    public int MisakaNetworkImageBatchSize { get; private set; }
    public PerformanceLevels PerformanceLevel { get; private set; }
    public TimeSpan ReconnectionCheckTime { get; private set; }
    public int RetrievedImageStorageSize { get; private set; }
    public bool UseEfficientImport { get; set; }

    public TimeSpan CharacterCacheStaggerTime { get; private set; }
    public TimeSpan SeiyuuCacheStaggerTime { get; private set; }

    /// <summary>
    /// MaxDegreeOfParallelism is read from MaximumThreads at call time. Options built before a
    /// level change keep the old thread count.
    /// </summary>
    public ParallelOptions GetParallelOptionsForMaxThreads(CancellationToken cancellationToken)
    {
        return new ParallelOptions
        {
            CancellationToken = cancellationToken,
            MaxDegreeOfParallelism = MaximumThreads,
        };
    }

    /// <summary>
    /// Level-dependent values come from extension methods on PerformanceLevels. The remaining
    /// values are fixed and are reassigned to the same constants on every call.
    /// </summary>
    public void Update(PerformanceOptions performanceOptions)
    {
        PerformanceLevel = performanceOptions.PerformanceLevel;
        SetMaximumThreads(performanceOptions.PerformanceLevel);
        SetCacheEvictionDuration(performanceOptions.PerformanceLevel);
        SetMaximumHistorySize(performanceOptions.PerformanceLevel);
        SetBatchSize(performanceOptions.PerformanceLevel);

        MisakaNetworkBatchSize = 250;
        MisakaNetworkImageBatchSize = 25;
        ReconnectionCheckTime = TimeSpan.FromMinutes(1);
        CharacterCacheStaggerTime = TimeSpan.FromMinutes(1);
        SeiyuuCacheStaggerTime = TimeSpan.FromMinutes(2);
        RetrievedImageStorageSize = 1000;
        UseEfficientImport = performanceOptions.UseEfficientImport;

        // The flag is true only inside the constructor, so level changes raise the event but
        // startup does not. EfficientImportChanged is never raised from here.
        if (!_initializing)
        {
            PerformanceLevelChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    
    /// <summary>
    /// DoNotNotify keeps this internal flag out of the PropertyChanged weaving applied to the
    /// class.
    /// </summary>
    [DoNotNotify]
    private readonly bool _initializing;

    /// <summary>
    /// A sender that is not a PerformanceOptions is ignored. Only the import flag is copied and no
    /// level-derived value is recalculated.
    /// </summary>
    private void PerformanceOptionsOnEfficientImportChanged(object? sender, EventArgs e)
    {
        if (sender is PerformanceOptions performanceOptions)
        {
            UseEfficientImport = performanceOptions.UseEfficientImport;
            
            EfficientImportChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Unlike the import handler, this recomputes every derived value through Update, which then
    /// raises PerformanceLevelChanged.
    /// </summary>
    private void PerformanceOptionsOnPerformanceLevelChanged(object? sender, EventArgs e)
    {
        if (sender is PerformanceOptions performanceOptions)
        {
            Update(performanceOptions);
        }
    }

    private void SetBatchSize(PerformanceLevels performanceLevels)
    {
        BatchSize = performanceLevels.GetBatchSizeForLevel();
    }

    private void SetCacheEvictionDuration(PerformanceLevels performanceLevels)
    {
        CacheEvictionDuration = performanceLevels.GetTimespanForCacheEviction();
    }

    private void SetMaximumHistorySize(PerformanceLevels performanceLevels)
    {
        FocusHistorySize = performanceLevels.GetMaximumSizeOfFocusHistory();
    }

    private void SetMaximumThreads(PerformanceLevels performanceLevel)
    {
        MaximumThreads = performanceLevel.GetThreadCountsForLevel();
    }
}
