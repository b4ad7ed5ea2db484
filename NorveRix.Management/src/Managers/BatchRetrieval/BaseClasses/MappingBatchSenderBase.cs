/*
 * Pushes locally changed mappings to the MisakaNetwork. It asks the global cache for the mapping
 * ids of Provider that are not yet synchronized and sends them in batches through
 * PushEntriesToMisakaNetworkAsync. Each batch is marked synchronized only when its push reports
 * success. A failed batch stays unsynchronized and is picked up by the next DoBatchPushAsync call.
 * Subclasses set Provider and the batch size, and decide how a batch of ids becomes a request.
 */
using NorveRix.Management.ExtensionMethods;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Settings.Interfaces.Performance;
using Serilog;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NorveRix.Management.Managers.BatchRetrieval.BaseClasses;

public abstract class MappingBatchSenderBase
{
    private readonly IGlobalCache _globalCache;
    private readonly ILogger _logger;

    protected MappingBatchSenderBase(IApiManager apiManager, ILogger logger, IPerformanceManager performanceManager, IGlobalCache globalCache)
    {
        _logger = logger;
        _globalCache = globalCache;
        ApiManager = apiManager;
        PerformanceManager = performanceManager;
    }

    protected IApiManager ApiManager { get; }
    protected IPerformanceManager PerformanceManager { get; }

    public DataProviders Provider { get; protected init; }

    public async Task DoBatchPushAsync()
    {
        var idsToSynchronize = await GetIdsToSynchronizeAsync().ConfigureAwait(false);
        // Nothing to push: the run logs at information level and returns without any API call.
        if (idsToSynchronize.Count == 0)
        {
            _logger.Information("There are no mapping Ids that require synchronization for {Provider}",Provider);
            return;
        }
        _logger.Verbose("There are {IdsToSynchronize} entries that need to be synchronized with the MisakaNetwork", idsToSynchronize.Count);

        await HandleBatchPushAsync(idsToSynchronize).ConfigureAwait(false);
    }

    protected abstract int GetBatchSize();

    protected abstract Task<bool> PushEntriesToMisakaNetworkAsync(List<int> entryIds,int currentEntries, int totalEntries);

    
    private async Task<List<int>> GetIdsToSynchronizeAsync()
    {
        return await _globalCache.GetMappingsThatHaveNotBeenSynchronizedAsync(Provider).ConfigureAwait(false);
    }

    private async Task HandleBatchPushAsync(List<int> idsToPush)
    {
        // E.g. 250 ids with batch size 100 give 3 batches, and currentSize reaches 100, 200 and
        // 250.
        var batches = (idsToPush.Count / GetBatchSize()) + 1;
        var totalSize = idsToPush.Count;
        var currentSize = 0;
        

        for (int i = 0; i < batches; i++)
        {
            
            var batchedEntryIds = idsToPush.Skip(GetBatchSize() * i).Take(GetBatchSize()).ToList();
            currentSize += batchedEntryIds.Count;
            var pushResult = await PushEntriesToMisakaNetworkAsync(batchedEntryIds, currentSize,totalSize).ConfigureAwait(false);

            // Marking happens per batch, so earlier successful batches stay marked even if a later
            // one fails.
            if (pushResult)
            {
                await _globalCache.MarkMappingBatchAsSynchronizedAsync(batchedEntryIds,Provider).ConfigureAwait(false);
            }
        }
    }
}
