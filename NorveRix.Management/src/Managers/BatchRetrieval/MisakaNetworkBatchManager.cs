using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Management.Managers.MisakaNetwork;
using NorveRix.Models.Enumerations;
using NorveRix.Models.SettingPersistence;
using NorveRix.Settings.BatchRetrieval;
using NorveRix.Settings.Enumerations;
using NorveRix.Settings.Interfaces.Performance;
using NorveRix.Settings.Interfaces.Provider;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Managers.BatchRetrieval;

/// <summary>
/// Registered as a singleton that is resolved at startup, so the connection handler is subscribed
/// before any status change is raised.
/// </summary>
[AutomaticContainerRegistration(typeof(MisakaNetworkBatchManager), ServiceReuse.Singleton, AutoResolveAtStartup = true)]
public sealed class MisakaNetworkBatchManager
{
    private readonly List<IBatchRetriever> _batchRetrievers;
    private readonly List<IBatchSender> _batchSenders;
    private readonly ILogger _logger;
    private readonly BatchRetrievalOptions _options;
    private readonly object _retrievalLock = new();
    private readonly IPerformanceManager _performanceManager;
    private readonly IProviderManager _providerManager;
    private readonly ISettingManager _settingManager;
    /// <summary>
    /// Set once and never reset, so retrieval and push run at most once per process, even if the
    /// connection drops and comes back.
    /// </summary>
    private bool _retrievalStarted;

    public MisakaNetworkBatchManager(IBatchRetriever[] batchRetrievers, IBatchSender[] batchSenders,
        NetworkConnectionMonitor connectionMonitor,
        IProviderManager providerManager, ISettingManager settingManager,
        ILogger logger, IPerformanceManager performanceManager)
    {
        _providerManager = providerManager;
        _settingManager = settingManager;
        _performanceManager = performanceManager;
        _logger = logger.ForContext<MisakaNetworkBatchManager>();
        _batchRetrievers = batchRetrievers.ToList();
        _batchSenders = batchSenders.ToList();

        // Falls back to default options when nothing has been saved yet, so retrievers always
        // receive a non-null options object.
        _options = _settingManager.LoadSettings<BatchRetrievalOptions>(BatchRetrievalOptions.SettingName)
                   ?? new BatchRetrievalOptions();

        // Every retriever shares this one options instance and can persist it; last-update dates
        // written by one retriever are saved along with all the others.
        _batchRetrievers.ForEach(x => { x.SetFunctions(PersistOptions, () => _options); });

        connectionMonitor.ConnectionStatusChanged += ConnectionMonitorOnConnectionStatusChanged;
    }

    private void ConnectionMonitorOnConnectionStatusChanged(object? sender, bool e)
    {
        // The lock together with the flag stops two status events that arrive close together from
        // both starting a run.
        lock (_retrievalLock)
        {
            // Only a change to connected starts work; a change to disconnected is ignored.
            if (e && _retrievalStarted == false)
            {
                _retrievalStarted = true;
                // Runs in the background so the event raiser is not blocked; pushing waits until
                // all retrieval has finished.
                _ = Task.Run(async () =>
                {
                    try
                    {
                        await DoBatchRetrievalAsync().ConfigureAwait(false);

                        await DoBatchPushAsync().ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex, "An error occurred while doing batch retrieval or push");
                    }
                });
            }
        }
    }

    /// <summary>
    ///     Push steps in the correct order
    /// </summary>
    private async Task DoBatchPushAsync()
    {
        // Pushes are done ordered by content type, then data type. This ensures the correct Id to Data resolution upon usage.

        var sendersToRunOrdered = _batchSenders.Where(x => x.Provider == _providerManager.DisplayProvider)
            .OrderBy(x => x.ContentType)
            .ThenBy(x => x.DataType)
            .ToList();

        // Remaining providers, ordered by content type
        var remainingProviders = _batchSenders.Except(sendersToRunOrdered)
            .OrderBy(x => x.ContentType)
            .ThenBy(x => x.DataType);

        // First do display provider, ordered by content type
        // Then do remaining providers
        foreach (var entry in sendersToRunOrdered.Concat(remainingProviders))
            try
            {
                // A failing sender is logged and skipped so the senders after it still run.
                await entry.DoBatchPushAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.Error(e, "An error occurred while doing batch send for {DataType} from {Provider}",
                    entry.DataType, entry.Provider);
            }
    }

    /// <summary>
    ///     Retrieval steps in the correct order
    /// </summary>
    private async Task DoBatchRetrievalAsync()
    {
        // Retrievals are done ordered by content type, then data type. This ensures the correct Id to Data resolution upon usage.

        var retrieversToRunOrdered = _batchRetrievers.Where(x =>
                (x.Provider == _providerManager.DisplayProvider ||
                 (x.Provider == DataProviders.Anidb && x.DataType == DataTypes.Titles))
                && x.ContentType != ContentType.Large)
            .OrderBy(x => x.ContentType) // Do tagged anime first, then untagged anime
            .ThenBy(x => x.DataType) // Run all providers of current display provider, ordered by content type, then data type
            .ToList();

        // Remaining providers, ordered by content type
        var remainingProviders = _batchRetrievers
            .Except(retrieversToRunOrdered)
            .Where(x => x.ContentType != ContentType.Large)
            .OrderBy(x => x.ContentType)
            .ThenBy(x => x.DataType);

        // First do display provider, ordered by content type
        // Then do remaining providers
        foreach (var entry in retrieversToRunOrdered.Concat(remainingProviders))
            try
            {
                await entry.DoBatchRetrievalAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.Error(e, "An error occurred while doing batch retrieval for {DataType} from {Provider}",
                    entry.DataType, entry.Provider);
            }

        // Then do large
        if (_performanceManager.PerformanceLevel is PerformanceLevels.High or PerformanceLevels.Extreme)
        {
            // Large content runs only for the display provider, and only at High or Extreme
            // performance levels; other providers never fetch large content.
            var toRun = _batchRetrievers.Where(x => x.Provider == _providerManager.DisplayProvider
                                                    && x.ContentType == ContentType.Large)
                .OrderBy(x => x.DataType);

            // Exceptions in this loop are not caught here, so they end the background task, where
            // they are logged.
            foreach (var entry in toRun) await entry.DoBatchRetrievalAsync().ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Saves the shared options object as a whole, including dates that other retrievers have
    /// changed.
    /// </summary>
    private async Task PersistOptions()
    {
        var setting = new DomainSettingModel(BatchRetrievalOptions.SettingName);
        setting.SetValue(_options);
        await _settingManager.SaveSettingsAsync(setting).ConfigureAwait(false);
    }
}
