/*
 * Pulls AniList seiyuu entries from the MisakaNetwork into local storage through the base
 * retrieval loop. Ids needing an update come from the API, and ids already refreshed locally come
 * from the seiyuu cache and are skipped. The rest are fetched in batches of MisakaNetworkBatchSize
 * and stored together through the storage manager. The time of the last successful run is kept in
 * the AniListSeiyuuLastUpdate option.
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

public sealed class AniListSeiyuuBatchRetriever : BatchRetrieverBase<UnifiedSeiyuuData>, IBatchRetriever
{
    private readonly ISeiyuuCache _seiyuuCache;
    private readonly IStorageManager _storageManager;

    public AniListSeiyuuBatchRetriever(IApiManager apiManager, ILogger logger, IPerformanceManager performanceManager, ISeiyuuCache seiyuuCache, IStorageManager storageManager)
        : base(apiManager, logger.ForContext<AniListSeiyuuBatchRetriever>(), performanceManager)
    {
        _seiyuuCache = seiyuuCache;
        _storageManager = storageManager;
        Provider = DataProviders.AniList;
        DataType = DataTypes.Seiyuu;
        // Data makes the base loop fetch all batches first and store them in one call.
        ContentType = ContentType.Data;
    }
    
    public DataTypes DataType { get; }

    public DataProviders Provider { get; }

    protected override int GetBatchSize()
    {
        return PerformanceManager.MisakaNetworkBatchSize;
    }

    protected override async Task<(bool, List<UnifiedSeiyuuData>?)> GetEntriesFromMisakaNetworkAsync(List<int> entryIds, int currentEntries, int totalEntries)
    {
        var description = $"Request batch of {entryIds.Count} entries. ({currentEntries} of {totalEntries})";

        return await ApiManager.RetrieveBatchSeiyuuEntriesFromMisakaNetworkAsync(Provider, entryIds, TicketPriority.Low, description).ConfigureAwait(false);
    }

    protected override async Task<List<int>?> GetIdsRequiringUpdateAsync(DateTime lastUpdate)
    {
        // Only the id list of the API result is used; null stops the run and keeps the stored
        // date.
        return (await ApiManager.RetrieveSeiyuuIdsRequiringUpdateFromMisakaNetworkAsync(Provider, lastUpdate, TicketPriority.Low, "Requesting Ids requiring batch update").ConfigureAwait(false)).Item2;
    }

    protected override async Task<List<int>> GetIdsUpdatedAfterLastUpdateAsync(DateTime lastUpdate)
    {
        // Ids returned here are removed from the requested ids, so they are not fetched again.
        return await _seiyuuCache.GetIdsUpdatedAfterAsync(lastUpdate, Provider).ConfigureAwait(false);
    }

    protected override DateTime? GetLastUpdateDate()
    {
        return GetOptionsFunc.Invoke().AniListSeiyuuLastUpdate;
    }

    protected override void SetLastUpdateDate(DateTime updateDate)
    {
        // Changes the options object only; the base loop persists it right after.
        GetOptionsFunc.Invoke().AniListSeiyuuLastUpdate = updateDate;
    }

    protected override async Task<bool> StoreBatchEntriesAsync(List<UnifiedSeiyuuData> entriesToStore)
    {
        // False here keeps the date unchanged, so the same ids are requested again on the next
        // run.
        return (await _storageManager.StoreUnifiedSeiyuuBatchAsync(entriesToStore).ConfigureAwait(false)).Item1;
    }
}
