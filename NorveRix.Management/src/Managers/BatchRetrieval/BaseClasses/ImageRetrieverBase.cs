/*
 * Supplies the image steps of the batch retrieval loop, with Provider and DataType as parameters
 * so one class serves several image kinds. Normally ids come from the MisakaNetwork, and the
 * global cache filters out those already refreshed. When the rebuild option is set, every image id
 * the global cache knows for the provider and type is fetched again, with nothing filtered. Images
 * are requested in batches of MisakaNetworkImageBatchSize and stored through the storage manager.
 */
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Management.Managers.BatchRetrieval.Workers;
using NorveRix.Settings.Interfaces.Performance;
using MisakaNetwork.TransferModels.Unified;
using Serilog;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NorveRix.Management.Managers.BatchRetrieval.BaseClasses;

public abstract class ImageRetrieverBase : BatchRetrieverBase<UnifiedImage>
{
    private readonly IGlobalCache _globalCache;
    private readonly IStorageManager _storageManager;

    protected ImageRetrieverBase(IApiManager apiManager,
        ILogger logger,
        IPerformanceManager performanceManager,
        IGlobalCache globalCache,
        IStorageManager storageManager) : base(apiManager,
        logger.ForContext<AnidbAnimeImageBatchRetriever>(), performanceManager)
    {
        _globalCache = globalCache;
        _storageManager = storageManager;
        // Image makes the base loop take the chunked image storage path.
        ContentType = ContentType.Image;
    }

    public DataTypes DataType { get; protected init; }

    public DataProviders Provider { get; protected init; }

    protected bool CheckIfContainerRebuildRequired()
    {
        // Reads the options on each call, so SetFunctions must have run first.
        return GetOptionsFunc.Invoke().AnidbAnimeImagesRebuildContainer;
    }

    protected override int GetBatchSize()
    {
        return PerformanceManager.MisakaNetworkImageBatchSize;
    }

    protected override async Task<(bool, List<UnifiedImage>?)> GetEntriesFromMisakaNetworkAsync
        (List<int> entryIds, int currentEntries, int totalEntries)
    {
        var description = $"Request batch of {entryIds.Count} image entries. ({currentEntries} of {totalEntries})";

        var (success, result) = await ApiManager.RetrieveBatchImagesFromMisakaNetworkAsync(Provider, DataType,
                entryIds, TicketPriority.Low, description)
            .ConfigureAwait(false);
        return (success, result);
    }

    protected override async Task<List<int>?> GetIdsRequiringUpdateAsync(DateTime lastUpdate)
    {
        if (CheckIfContainerRebuildRequired())
        {
            // DateTime.MinValue selects every cached image id for this provider and type.
            return await _globalCache.GetImageIdsUpdatedAfterDateAsync(DateTime.MinValue,Provider,DataType).ConfigureAwait(false);
        }
        
        return (await ApiManager.RetrieveImageIdsRequiringUpdateFromMisakaNetworkAsync(Provider, DataType, lastUpdate,
            TicketPriority.Low, "Requesting Image Ids requiring batch update").ConfigureAwait(false)).Item2;
    }

    protected override async Task<List<int>> GetIdsUpdatedAfterLastUpdateAsync(DateTime lastUpdate)
    {
        if (CheckIfContainerRebuildRequired())
        {
            // An empty list keeps Except in the base loop from removing any id during a rebuild.
            return new List<int>();
        }

        return await _globalCache.GetImageIdsUpdatedAfterDateAsync(lastUpdate, Provider,DataType).ConfigureAwait(false);
    }

    protected override async Task<bool> StoreBatchEntriesAsync(List<UnifiedImage> entriesToStore)
    {
        // Only the success flag is returned; false stops later chunks from being stored.
        return (await _storageManager.StoreUnifiedImageBatchAsync(entriesToStore).ConfigureAwait(false)).Item1;
    }
}
