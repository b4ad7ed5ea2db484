/*
 * Fetches AniDB anime titles from the MisakaNetwork in batches and stores them locally by filling
 * in the hooks of BatchRetrieverBase. The API gives the ids needing update, and the anime cache
 * gives the title ids it has updated after a date. Entries are requested in batches sized by the
 * performance settings and saved through the storage manager. Its progress date is
 * AnidbTitlesLastUpdate in the shared batch retrieval options.
 */
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Managers.BatchRetrieval.BaseClasses;
using NorveRix.Models.Enumerations;
using NorveRix.Settings.Interfaces.Performance;
using MisakaNetwork.TransferModels.Anidb;
using Serilog;

namespace NorveRix.Management.Managers.BatchRetrieval.Workers;

public class AnidbTitleBatchRetriever
    : BatchRetrieverBase<AnidbAnimeTitles>, IBatchRetriever
{
    private readonly IAnimeCache _animeCache;
    private readonly IStorageManager _storageManager;

    public AnidbTitleBatchRetriever(IApiManager apiManager, ILogger logger,
        IPerformanceManager performanceManager, IAnimeCache animeCache, IStorageManager storageManager
    ) : base(apiManager, logger, performanceManager)
    {
        _animeCache = animeCache;
        _storageManager = storageManager;
        Provider = DataProviders.Anidb;
        DataType = DataTypes.Titles;
        // Anidb Titles that are not Large are taken into the manager's first retrieval pass
        // whatever the display provider, so this retriever always runs in that pass.
        ContentType = ContentType.Tagged;
    }

    public DataTypes DataType { get; }
    public DataProviders Provider { get; }

    protected override int GetBatchSize()
    {
        return PerformanceManager.MisakaNetworkBatchSize;
    }

    protected override async Task<(bool, List<AnidbAnimeTitles>?)> GetEntriesFromMisakaNetworkAsync(
        List<int> entryIds,
        int currentEntries, int totalEntries)
    {
        // Progress text for the request: 200 ids at entry 200 of 600 gives "Request batch of 200
        // entries. (200 of 600)".
        var second = $"Request batch of {entryIds.Count} entries. ({currentEntries} of {totalEntries})";
        return await ApiManager.RetrieveBatchAnidbTitlesFromMisakaNetworkAsync(entryIds, TicketPriority.Background,
            second).ConfigureAwait(false);
    }

    protected override async Task<List<int>?> GetIdsRequiringUpdateAsync(DateTime lastUpdate)
    {
        // Provider is always Anidb in this class, so passing DataProviders.Anidb here matches the
        // Provider property.
        var idResponse = await ApiManager.RetrieveAnidbTitleIdsRequiringUpdateFromMisakaNetworkAsync(
            DataProviders.Anidb, lastUpdate, TicketPriority.Background, "Requesting Ids requiring batch update"
        ).ConfigureAwait(false);

        return idResponse.TitleIds;
    }

    protected override async Task<List<int>> GetIdsUpdatedAfterLastUpdateAsync(DateTime lastUpdate)
    {
        return await _animeCache.GetAnidbTitleIdsUpdatedAfterDateAsync(lastUpdate).ConfigureAwait(false);
    }

    protected override DateTime? GetLastUpdateDate()
    {
        return GetOptionsFunc().AnidbTitlesLastUpdate;
    }

    protected override void SetLastUpdateDate(DateTime updateDate)
    {
        GetOptionsFunc().AnidbTitlesLastUpdate = updateDate;
    }

    protected override async Task<bool> StoreBatchEntriesAsync(List<AnidbAnimeTitles> entriesToStore)
    {
        var result = await _storageManager.StoreAnidbTitleBatchAsync(entriesToStore).ConfigureAwait(false);
        // Only the storage result's success flag is returned.
        return result.Success;
    }
}
