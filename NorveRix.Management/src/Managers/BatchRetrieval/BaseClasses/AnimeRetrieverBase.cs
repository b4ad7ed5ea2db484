/*
 * Supplies the anime steps of the batch retrieval loop in BatchRetrieverBase, for the Provider a
 * subclass sets. Ids needing an update come from the MisakaNetwork API. Ids already refreshed
 * locally come from the anime cache and are filtered out. Entries are fetched in batches sized by
 * the performance settings and written through the storage manager. Subclasses set Provider and
 * DataType and supply the stored last-update date.
 */
using NorveRix.Management.ExtensionMethods;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Settings.Interfaces.Performance;
using MisakaNetwork.TransferModels.Unified;
using Serilog;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NorveRix.Management.Managers.BatchRetrieval.BaseClasses;

public abstract class AnimeRetrieverBase : BatchRetrieverBase<UnifiedAnimeData>
{
    private readonly IAnimeCache _animeCache;
    private readonly IPerformanceManager _performanceManager;
    private readonly IStorageManager _storageManager;

    protected AnimeRetrieverBase(IApiManager apiManager, ILogger logger, IPerformanceManager performanceManager, IAnimeCache animeCache, IStorageManager storageManager) : base(apiManager,logger,performanceManager)
    {
        _animeCache = animeCache;
        _performanceManager = performanceManager;
        _storageManager = storageManager;
    }

    public DataTypes DataType { get; protected init; }

    public DataProviders Provider { get; protected init; }

    protected override int GetBatchSize()
    {
        return _performanceManager.MisakaNetworkBatchSize;
    }

    protected override async Task<(bool, List<UnifiedAnimeData>?)> GetEntriesFromMisakaNetworkAsync(
        List<int> entryIds, int currentEntries, int totalEntries)
    {
        var description = $"Request batch of {entryIds.Count} entries. ({currentEntries} of {totalEntries})";

        // The description carries the running count, e.g. "Request batch of 100 entries. (200 of
        // 250)" for the second of three batches; the API's success flag is passed through so the
        // base loop can mark the run as failed.
        return await ApiManager.RetrieveBatchAnimeEntriesFromMisakaNetworkAsync(Provider, entryIds, TicketPriority.Low, description).ConfigureAwait(false);
    }

    protected override async Task<List<int>?> GetIdsRequiringUpdateAsync(DateTime lastUpdate)
    {
        // Only the id list of the API result is kept; a null list makes the base loop stop without
        // advancing the last-update date.
        return (await ApiManager.RetrieveAnimeIdsRequiringUpdateFromMisakaNetworkAsync(Provider, lastUpdate, TicketPriority.Low, "Requesting Ids requiring batch update").ConfigureAwait(false)).Item2;
    }
    
    protected override async Task<List<int>> GetIdsUpdatedAfterLastUpdateAsync(DateTime lastUpdate)
    {
        // Ids returned here are removed from the requested ids before any entry is fetched.
        return await _animeCache.GetIdsUpdatedAfterAsync(lastUpdate, Provider).ConfigureAwait(false);
    }

    protected override async Task<bool> StoreBatchEntriesAsync(List<UnifiedAnimeData> entriesToStore)
    {
        // Only the success flag of the storage result is returned; false keeps the last-update
        // date from advancing.
        return (await _storageManager.StoreUnifiedAnimeBatchAsync(entriesToStore).ConfigureAwait(false)).Item1;
    }
}
