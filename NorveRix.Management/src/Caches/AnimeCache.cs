/*
 * Keeps anime of the display provider as display models in a searchable cache built on
 * SearchableCacheBase, and sends many queries straight to the provider's anime repository or to
 * the AniDB, AniList, mapping and image repositories. The base class works through the protected
 * overrides: GetRepository picks the repository for a provider, CreateNewModel wraps a new domain
 * anime with its context menu, and UpdateEntryAsync merges fresh data into an entry that is
 * already cached. When the memory cache drops an item, CacheItemRemoved raises
 * EntryEvictedFromCache with that entry's id, provider and model. The watch manager is set through
 * InjectEntries after construction.
 */
using System.ComponentModel;
using System.Runtime.Caching;
using NorveRix.Management.CacheBase;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Anidb;
using NorveRix.Models.Anime;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.Cache;
using NorveRix.Models.ContextMenu;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Images;
using NorveRix.Models.Season;
using NorveRix.Models.Shared;
using NorveRix.Repository.Interfaces;
using NorveRix.Repository.Interfaces.AniList;
using NorveRix.Repository.Interfaces.Anidb;
using NorveRix.Repository.Interfaces.Images;
using NorveRix.Settings.Interfaces.Performance;
using NorveRix.Settings.Interfaces.Provider;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Management.Caches;

/// <summary>
///     Cache implementation for the anime cache: anime of the display provider, searchable through its title index.
/// </summary>
[AutomaticContainerRegistration(typeof(IAnimeCache), ServiceReuse.Singleton)]
public sealed class AnimeCache : SearchableCacheBase<DomainAnime, AnimeDisplayModel>, IAnimeCache, ICacheInformation
{
    /// <summary>
    /// Passed to the AnimeContextMenu of each new display model that CreateNewModel builds.
    /// </summary>
    private readonly IContextMenuAssistant _contextMenuAssistant;
    /// <summary>
    /// Stays null until InjectEntries sets it, because the constructor does not receive a watch
    /// manager.
    /// </summary>
    private IWatchManager? _watchManager;

    /// <inheritdoc />
    public AnimeCache(IRepositoryManager repositoryManager, ILogger logger, IProviderManager providerManager,
        IPerformanceManager performanceManager, IIndexManager[] indexManagers,
        IContextMenuAssistant contextMenuAssistant)
        : base(performanceManager.CacheEvictionDuration, repositoryManager, logger.ForContext<AnimeCache>(),
            providerManager, performanceManager, indexManagers, DataTypes.Anime)
    {
        // Only the context menu assistant is kept here. The repository manager, provider manager,
        // logger and eviction duration go to the base class and are reached through
        // RepositoryManager and ProviderManager.
        _contextMenuAssistant = contextMenuAssistant;
    }

    /// <inheritdoc />
    public event EventHandler<EvictionDetails>? EntryEvictedFromCache;

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <inheritdoc />
    public string CacheDescription =>
        "The anime cache is a low level cache that NORVERIX uses to manage anime entries.";

    /// <inheritdoc />
    public string CacheName => "Anime";

    /// <inheritdoc />
    public async Task<bool> CheckIfAnimeRequiredUpdateAsync(int id, DataProviders provider) =>
        await RepositoryManager.RetrieveAnimeRepository(provider).CheckIfAnimeDataRequiredUpdateAsync(id)
                               .ConfigureAwait(false);

    /// <inheritdoc />
    public async Task<IEnumerable<int>> GetAllAnimeIdsAsync() =>
        await RepositoryManager.RetrieveAnimeRepository(ProviderManager.DisplayProvider).GetAllIdsAsync()
                               .ConfigureAwait(false);

    /// <inheritdoc />
    public async Task<DomainAnime> GetAnidbAnimeByIdAsync(int anidbId) =>
        await AnidbAnimeRepository.GetByIdAsync(anidbId).ConfigureAwait(false);

    /// <inheritdoc />
    public async Task<List<DomainAnime>> GetAniDbAnimeWithMalResourceAsync(int malId)
    {
        // Read into a local once because the AnidbAnimeRepository property resolves the repository
        // again on every access. Both calls below then use the same instance.
        var repository = AnidbAnimeRepository;
        // A single MAL id can match several AniDB anime, so this returns a list of AniDB ids.
        var anidbIds = await repository.GetAnimeWithMalResourceAsync(malId).ConfigureAwait(false);

        // With no matching AniDB ids, the method returns early and skips the batch query.
        if (anidbIds.Count == 0)
        {
            // The caller gets an empty list, never null.
            return [];
        }

        // Returns the repository's domain objects as they are. They are not wrapped in display
        // models and not added to the cache, unlike the AniList lookup below.
        return (await repository.GetBatchAsync(anidbIds).ConfigureAwait(false)).ToList();
    }

    /// <inheritdoc />
    public async Task<List<int>> GetAnidbTitleIdsUpdatedAfterDateAsync(DateTime lastCheck) =>
        await AnidbAnimeRepository.GetTitleIdsUpdatedAfterDateAsync(lastCheck).ConfigureAwait(false);

    /// <inheritdoc />
    public async Task<List<AnimeDisplayModel>> GetAniListAnimeByMalIdAsync(List<int> malIds)
    {
        // The AniList repository is requested by its type, not through the display provider. The
        // ids that come back are AniList ids, and those are then loaded as cache entries.
        var aniListIds = await RepositoryManager.RetrieveRepository<IAniListAnimeRepository, DomainAnime>()
                                                .GetProviderIdsByMalIdsAsync(malIds).ConfigureAwait(false);

        // With no AniList ids, the method returns before calling RetrieveEntryItemsAsync.
        if (aniListIds.Count == 0)
        {
            // An empty list, not null, so callers can iterate the result without a check.
            return [];
        }

        // Each returned entry holds a reference that the caller releases.
        return await RetrieveEntryItemsAsync(aniListIds).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<List<int>> GetAnimeIdsWithoutMappingsAsync() =>
        await RepositoryManager.RetrieveAnimeRepository(ProviderManager.DisplayProvider)
                               .GetIdsForAnimeWithoutMappingsAsync().ConfigureAwait(false);

    /// <inheritdoc />
    public async Task<List<DomainAnimeMapping>> GetAnimeMappingsByAnidbIdAndEpisodeTypeAsync(int anidbId,
        string anidbEpisodeType) =>
        await RepositoryManager.RetrieveAnimeMappingRepository()
                               .GetShowsThatContainAnidbMappingAsync(anidbId, anidbEpisodeType,
                                   ProviderManager.DisplayProvider)
                               .ConfigureAwait(false);

    /// <inheritdoc />
    public async Task<Dictionary<int, int?>> GetExpectedEpisodesForAllAnimeAsync() =>
        await RepositoryManager.RetrieveAnimeRepository(ProviderManager.DisplayProvider)
                               .GetExpectedEpisodesForAllAnimeAsync().ConfigureAwait(false);

    /// <inheritdoc />
    public async Task<List<int>> GetImageIdsUpdatedAfterDateAsync(DateTime lastUpdate, DataProviders provider) =>
        await RepositoryManager.RetrieveRepository<IImageRepository, ImageData>()
                               .GetIdsUpdatedAfterDateAsync(lastUpdate, provider, DataTypes.Anime)
                               .ConfigureAwait(false);

    /// <inheritdoc />
    public async Task<DateTime> GetLastUpdateForShowAsync(int animeId, DataProviders provider) =>
        await RepositoryManager.RetrieveAnimeRepository(provider).GetLastUpdateForShowAsync(animeId)
                               .ConfigureAwait(false);

    /// <inheritdoc />
    public async Task<ICollection<SeasonDetails>> GetSeasonsAsync() =>
        await RepositoryManager.RetrieveAnimeRepository(ProviderManager.DisplayProvider)
                               .GetSeasonsWithAnimeAsync().ConfigureAwait(false);

    /// <inheritdoc />
    public void InjectEntries(IWatchManager watchManager)
    {
        // Only stores the reference. Until this runs, _watchManager stays null.
        _watchManager = watchManager;
    }

    /// <inheritdoc />
    public async Task<ICollection<int>> RetrieveAnimeIdsForSeasonAsync(string season) =>
        await RepositoryManager.RetrieveAnimeRepository(ProviderManager.DisplayProvider)
                               .GetAnimeIdsForSeasonAsync(season).ConfigureAwait(false);

    /// <inheritdoc />
    public async Task<bool> SaveAnidbTitleBatchCollectionAsync(IEntity batchWrapper)
    {
        // Any other entity type throws here instead of making the method return false.
        if (batchWrapper is not DomainBatchStorageModel wrapper)
        {
            throw new InvalidOperationException(
                "Provided entity is not a DomainBatchStorageModel. The data cannot be persisted");
        }

        // Picks only the title collections. For example, a wrapper with three title collections
        // and one entry of another type gives a list of three.
        var titleCollections = wrapper.Entries.OfType<AnidbTitleCollection>().ToList();

        // Entries of another type are dropped and make the result false; the title collections are
        // still saved.
        var result = titleCollections.Count == 0 ||
                     await AnidbAnimeRepository.BatchAddOrUpdateTitlesAsync(titleCollections).ConfigureAwait(false);

        // An empty wrapper reports true without calling the repository, because both counts are
        // zero. A wrapper with three title collections out of four entries reports false even when
        // the save succeeds, because 3 ≠ 4.
        return result && titleCollections.Count == wrapper.Entries.Count;
    }

    /// <inheritdoc />
    public async Task<bool> SaveAnidbTitleCollectionAsync(AnidbTitleCollection collectionToSave) =>
        await AnidbAnimeRepository.AddOrUpdateTitlesAsync(collectionToSave).ConfigureAwait(false);

    /// <inheritdoc />
    protected override void CacheItemRemoved(CacheEntryRemovedArguments removedEntryDetails)
    {
        // Listeners release what they loaded onto the evicted anime.
        if (removedEntryDetails.CacheItem.Value is AnimeDisplayModel entry)
        {
            // The provider comes from the domain anime held by the entry, not from the current
            // display provider. The model itself goes along so that listeners can reach it.
            var eviction = new EvictionDetails(entry.Id, entry.DomainAnime.Provider, DataTypes.Anime, entry);

            // With no subscribers, the eviction passes without an event. Items whose value is not
            // an AnimeDisplayModel raise nothing.
            EntryEvictedFromCache?.Invoke(this, eviction);
        }
    }

    /// <inheritdoc />
    protected override AnimeDisplayModel CreateNewModel(DomainAnime entry) => new(entry)
    {
        ContextMenu = new AnimeContextMenu(_contextMenuAssistant, entry.Id)
    };

    /// <inheritdoc />
    protected override IBatchRepository<DomainAnime> GetRepository(DataProviders provider) =>
        RepositoryManager.RetrieveAnimeRepository(provider);

    /// <inheritdoc />
    protected override Task UpdateEntryAsync(AnimeDisplayModel cacheEntry, DomainAnime updateEntry)
    {
        // Updated in place so display models already handed out keep the same domain object.
        cacheEntry.DomainAnime.Update(updateEntry);

        // The update finishes synchronously, so an already completed task is returned.
        return Task.CompletedTask;
    }

    /// <summary>
    /// Resolved from RepositoryManager on every read; it is never stored in a field.
    /// </summary>
    private IAnidbAnimeRepository AnidbAnimeRepository =>
        RepositoryManager.RetrieveRepository<IAnidbAnimeRepository, DomainAnime>();
}
