/*
 * Pulls AniList anime mappings from the MisakaNetwork into local storage by plugging
 * mapping-specific calls into the base retrieval loop. Ids needing a mapping update come from the
 * API. Ids whose mappings were already updated locally come from the global cache and are skipped.
 * Fetched mappings are saved through the storage manager in one call. The last successful run time
 * lives in the AniListMappingLastUpdate option, read and written through the option getter handed
 * in by SetFunctions.
 */
using NorveRix.Management.ExtensionMethods;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Managers.BatchRetrieval.BaseClasses;
using NorveRix.Models.Enumerations;
using NorveRix.Settings.Interfaces.Performance;
using MisakaNetwork.TransferModels.Unified;
using Serilog;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NorveRix.Management.Managers.BatchRetrieval.Workers;

public class AniListMappingBatchRetriever : BatchRetrieverBase<UnifiedAnimeMapping>, IBatchRetriever
{
    private readonly IGlobalCache _globalCache;
    private readonly IStorageManager _storageManager;

    public AniListMappingBatchRetriever(IApiManager apiManager, 
        ILogger logger, 
        IPerformanceManager performanceManager, 
        IGlobalCache globalCache,
        IStorageManager storageManager) : base(apiManager, logger, performanceManager)
    {
        _globalCache = globalCache;
        _storageManager = storageManager;
        // Provider is passed with every API and cache call, so all ids here are AniList ids.
        DataType = DataTypes.Mapping;
        Provider = DataProviders.AniList;
    }

    public DataTypes DataType { get; }

    public DataProviders Provider { get; }

    protected override int GetBatchSize()
    {
        return PerformanceManager.MisakaNetworkBatchSize;
    }

    protected override async Task<(bool, List<UnifiedAnimeMapping>?)> GetEntriesFromMisakaNetworkAsync(List<int> entryIds, int currentEntries, int totalEntries)
    {
        var description = $"Request batch of {entryIds.Count} entries. ({currentEntries} of {totalEntries})";

        return await ApiManager.RetrieveBatchAnimeMappingEntriesFromMisakaNetworkAsync(Provider, entryIds, TicketPriority.Low, description).ConfigureAwait(false);
    }

    protected override async Task<List<int>?> GetIdsRequiringUpdateAsync(DateTime lastUpdate)
    {
        // A null id list makes the base loop stop without touching the stored date.
        return (await ApiManager.RetrieveAnimeIdsRequiringMappingUpdateFromMisakaNetworkAsync(Provider, lastUpdate, TicketPriority.Low, "Requesting mappings requiring batch update").ConfigureAwait(false)).Item2;
    }

    protected override async Task<List<int>> GetIdsUpdatedAfterLastUpdateAsync(DateTime lastUpdate)
    {
        // Ids returned here are removed from the requested ids before fetching.
        return await _globalCache.GetProviderIdsForMappingsUpdatedAfterLastUpdateAsync(lastUpdate,Provider).ConfigureAwait(false);
    }

    protected override DateTime? GetLastUpdateDate()
    {
        return GetOptionsFunc.Invoke().AniListMappingLastUpdate;
    }

    protected override void SetLastUpdateDate(DateTime updateDate)
    {
        // Only changes the options object; the base loop persists it afterwards through its
        // persist callback.
        GetOptionsFunc.Invoke().AniListMappingLastUpdate = updateDate;
    }

    protected override async Task<bool> StoreBatchEntriesAsync(List<UnifiedAnimeMapping> entriesToStore)
    {
        // Only the success flag is returned; false keeps the last-update date unchanged.
        return (await _storageManager.StoreUnifiedAnimeMappingBatchAsync(entriesToStore).ConfigureAwait(false)).Item1;
    }
}
