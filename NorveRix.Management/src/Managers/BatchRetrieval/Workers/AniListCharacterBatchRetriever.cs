/*
 * Fetches AniList character data from the MisakaNetwork in batches and stores it locally by
 * filling in the provider-specific hooks of BatchRetrieverBase. The API gives the ids needing
 * update since a date, and the character cache gives the ids it has updated after that date.
 * Entries are requested in batches sized by the performance settings and saved through the storage
 * manager. Its progress date is AniListCharacterLastUpdate in the shared batch retrieval options.
 */
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Managers.BatchRetrieval.BaseClasses;
using NorveRix.Models.Enumerations;
using NorveRix.Settings.Interfaces.Performance;
using MisakaNetwork.TransferModels.Unified;
using Serilog;

namespace NorveRix.Management.Managers.BatchRetrieval.Workers;

public sealed class AniListCharacterBatchRetriever : BatchRetrieverBase<UnifiedCharacterData>, IBatchRetriever
{
    private readonly ICharacterCache _characterCache;
    private readonly IStorageManager _storageManager;

    public AniListCharacterBatchRetriever(IApiManager apiManager, ILogger logger,
        IPerformanceManager performanceManager, ICharacterCache characterCache,
        IStorageManager storageManager) : base(apiManager, logger.ForContext<AniListCharacterBatchRetriever>(),
        performanceManager)
    {
        _storageManager = storageManager;
        _characterCache = characterCache;
        Provider = DataProviders.AniList;
        DataType = DataTypes.Character;
        // Tagged content puts this retriever in the manager's regular retrieval passes, ahead of
        // large content. It joins the first pass only when AniList is the display provider.
        ContentType = ContentType.Tagged;
    }

    public DataTypes DataType { get; }
    public DataProviders Provider { get; }

    protected override int GetBatchSize()
    {
        return PerformanceManager.MisakaNetworkBatchSize;
    }

    protected override async Task<(bool, List<UnifiedCharacterData>?)> GetEntriesFromMisakaNetworkAsync(
        List<int> entryIds,
        int currentEntries, int totalEntries)
    {
        // Progress text for the request: 50 ids at entry 100 of 400 gives "Request batch of 50
        // entries. (100 of 400)".
        var second = $"Request batch of {entryIds.Count} entries. ({currentEntries} of {totalEntries})";
        return await ApiManager.RetrieveBatchCharacterEntriesFromMisakaNetworkAsync(Provider, entryIds,
            TicketPriority.Background, second).ConfigureAwait(false);
    }

    protected override async Task<List<int>?> GetIdsRequiringUpdateAsync(DateTime lastUpdate)
    {
        var idResponse = await ApiManager.RetrieveCharacterIdsRequiringUpdateFromMisakaNetworkAsync(
            Provider, lastUpdate, TicketPriority.Background, "Requesting Ids requiring batch update"
        ).ConfigureAwait(false);

        // CharacterIds is passed through unchanged, and the nullable return type allows it to be
        // null.
        return idResponse.CharacterIds;
    }

    protected override async Task<List<int>> GetIdsUpdatedAfterLastUpdateAsync(DateTime lastUpdate)
    {
        return await _characterCache.GetIdsUpdatedAfterAsync(lastUpdate,
            Provider).ConfigureAwait(false);
    }

    protected override DateTime? GetLastUpdateDate()
    {
        return GetOptionsFunc().AniListCharacterLastUpdate;
    }

    protected override void SetLastUpdateDate(DateTime updateDate)
    {
        GetOptionsFunc().AniListCharacterLastUpdate = updateDate;
    }

    protected override async Task<bool> StoreBatchEntriesAsync(List<UnifiedCharacterData> entriesToStore)
    {
        var result = await _storageManager.StoreUnifiedCharacterBatchAsync(entriesToStore).ConfigureAwait(false);
        // Only the success flag is reported back; the rest of the storage result is dropped.
        return result.Success;
    }
}
