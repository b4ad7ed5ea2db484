/*
 * Caches seiyuu display models over SearchableCacheBase, with an eviction time offset from the
 * shared CacheEvictionDuration by SeiyuuCacheStaggerTime. Queries for an anime, a character or
 * several characters first fetch seiyuu ids from the display provider's seiyuu repository, then
 * resolve them through the base cache's RetrieveEntryItemsAsync. Each model created subscribes to
 * its DomainSeiyuu's FavoriteValueChanged event, which writes the flag to the repository. Removal
 * from the cache drops that subscription and raises EntryEvictedFromCache, while updates change
 * the existing domain object in place.
 */
using System.ComponentModel;
using System.Runtime.Caching;
using NorveRix.Management.CacheBase;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Cache;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Seiyuu;
using NorveRix.Repository.Interfaces;
using NorveRix.Repository.Interfaces.Images;
using NorveRix.Settings.Interfaces.Performance;
using NorveRix.Settings.Interfaces.Provider;
using PropertyChanged;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Caches;

/// <summary>
/// Registered as a singleton, so one cache and its event subscriptions serve every ISeiyuuCache
/// consumer.
/// </summary>
[AutomaticContainerRegistration(typeof(ISeiyuuCache), ServiceReuse.Singleton)]
public class SeiyuuCache : SearchableCacheBase<DomainSeiyuu, SeiyuuDisplayModel>, ISeiyuuCache,
    INotifyPropertyChanged
{
    /// <summary>
    /// Eviction time is the sum of both settings, e.g. 10 minutes plus a 30 second stagger gives
    /// 10:30.
    /// </summary>
    public SeiyuuCache(IRepositoryManager repositoryManager, ILogger logger, IProviderManager providerManager,
        IPerformanceManager performanceManager, IIndexManager[] indexManagers) : base(
        performanceManager.CacheEvictionDuration.Add(performanceManager.SeiyuuCacheStaggerTime), repositoryManager,
        logger, providerManager, performanceManager, indexManagers, DataTypes.Seiyuu)
    {
    }

    /// <inheritdoc />
    public event EventHandler<EvictionDetails>? EntryEvictedFromCache;

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <inheritdoc />
    public string CacheDescription =>
        "The seiyuu cache is a low level cache that NORVERIX uses to manage seiyuu entries.";

    /// <inheritdoc />
    public string CacheName => "Seiyuu";

    /// <inheritdoc />
    public async Task<List<int>> GetCharacterIdsForSeiyuuAsync(int seiyuuId)
    {
        // Read straight from the repository; character ids are not cached here.
        return await RepositoryManager.RetrieveSeiyuuRepository(ProviderManager.DisplayProvider)
            .GetCharacterIdsForSeiyuuAsync(seiyuuId).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<List<int>> GetImageIdsUpdatedAfterDateAsync(DateTime lastUpdate, DataProviders provider)
    {
        // Image ids come from the shared image repository, filtered to seiyuu images of the given
        // provider.
        return await RepositoryManager.RetrieveRepository<IImageRepository, Models.Images.ImageData>()
            .GetIdsUpdatedAfterDateAsync(lastUpdate, provider, DataTypes.Seiyuu).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<List<SeiyuuDisplayModel>> GetSeiyuuForAnimeAsync(int animeId)
    {
        var ids = await RepositoryManager.RetrieveSeiyuuRepository(ProviderManager.DisplayProvider)
            .GetSeiyuuIdsForAnimeAsync(animeId).ConfigureAwait(false);

        // An anime with no seiyuu returns an empty list without touching the cache.
        if (ids.Count == 0) return [];

        return await RetrieveEntryItemsAsync(ids);
    }

    /// <inheritdoc />
    public async Task<List<SeiyuuDisplayModel>> GetSeiyuuForCharacterAsync(int characterId)
    {
        var ids = await RepositoryManager.RetrieveSeiyuuRepository(ProviderManager.DisplayProvider)
            .GetSeiyuuIdsForCharacterAsync(characterId).ConfigureAwait(false);

        if (ids.Count == 0) return [];

        // Failures while resolving cached models are logged and turned into an empty list; errors
        // from the id query above still propagate.
        try
        {
            return await RetrieveEntryItemsAsync(ids).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Logger.Warning(ex, "An error occurred while fetching Seiyuu for Character {CharacterId}", characterId);
            return [];
        }
    }

    /// <inheritdoc />
    public async Task<Dictionary<int, List<SeiyuuDisplayModel>>> GetSeiyuuForMultipleCharactersAsync(
        List<int> characterIds)
    {
        var seiyuuIds = await RepositoryManager.RetrieveSeiyuuRepository(ProviderManager.DisplayProvider)
            .GetSeiyuuIdsForMultipleCharactersAsync(characterIds).ConfigureAwait(false);

        // Flattens and de-duplicates all ids, e.g. {1:[5,7], 2:[7]} gives [7,5], so each seiyuu is
        // loaded once.
        var ids = seiyuuIds.SelectMany(x => x.Value).Distinct().OrderByDescending(x => x).ToList();
        if (ids.Count > 0)
        {
            var seiyuu = await RetrieveEntryItemsAsync(ids).ConfigureAwait(false);

            // Every requested character starts with an empty list, so characters without seiyuu
            // still appear as keys.
            var retVal = new Dictionary<int, List<SeiyuuDisplayModel>>(characterIds.Select(x =>
                    new KeyValuePair<int, List<SeiyuuDisplayModel>>(x, [])));

            // Each character's list is filtered from the loaded models by id, so a seiyuu shared
            // by two characters appears in both lists.
            foreach (var entry in seiyuuIds) retVal[entry.Key] = seiyuu.Where(x => entry.Value.Contains(x.Id)).ToList();

            return retVal;
        }

        // With no seiyuu for any character the result has no keys at all, not an empty list per
        // character.
        return [];
    }

    /// <inheritdoc />
    protected override void CacheItemRemoved(CacheEntryRemovedArguments removedEntryDetails)
    {
        // Only SeiyuuDisplayModel values carry the subscription and eviction details handled here.
        if (removedEntryDetails.CacheItem.Value is SeiyuuDisplayModel displayModel)
        {
            // Undoes the subscription made in CreateNewModel, so an evicted domain object no
            // longer writes favorite changes.
            displayModel.DomainSeiyuu.FavoriteValueChanged -= SeiyuuOnFavoriteValueChanged;

            var details = new EvictionDetails(displayModel.Id, displayModel.DomainSeiyuu.Provider, DataTypes.Seiyuu, displayModel);

            // Listeners receive the evicted model together with its id, provider and data type.
            EntryEvictedFromCache?.Invoke(this, details);
        }
    }

    /// <inheritdoc />
    protected override SeiyuuDisplayModel CreateNewModel(DomainSeiyuu entry)
    {
        var itemToCache = new SeiyuuDisplayModel(entry);

        // Paired with the unsubscribe in CacheItemRemoved; every cached model keeps this handler
        // until eviction.
        entry.FavoriteValueChanged += SeiyuuOnFavoriteValueChanged;

        return itemToCache;
    }

    /// <inheritdoc />
    protected override IBatchRepository<DomainSeiyuu> GetRepository(DataProviders provider)
    {
        // Loading uses the seiyuu repository of the requested provider.
        return RepositoryManager.RetrieveSeiyuuRepository(provider);
    }

    /// <summary>
    ///     Handles the favorite value changed event of the seiyuu.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="isFavorite">If set to <c>true</c>, the seiyuu is favorited.</param>
    private void SeiyuuOnFavoriteValueChanged(object? sender, bool isFavorite)
    {
        // Writes to the display provider's repository whatever the seiyuu's own provider; the task
        // is not awaited, so the handler returns before the write completes.
        if (sender is DomainSeiyuu seiyuu)
            RepositoryManager.RetrieveSeiyuuRepository(ProviderManager.DisplayProvider)
                .MarkAsFavoriteAsync(seiyuu.Id, isFavorite).ConfigureAwait(false);
    }

    /// <inheritdoc />
    protected override Task UpdateEntryAsync(SeiyuuDisplayModel cacheEntry, DomainSeiyuu updateEntry)
    {
        // Updated in place, so the display model keeps the same DomainSeiyuu and its favorite
        // subscription stays valid.
        cacheEntry.DomainSeiyuu.Update(updateEntry);

        return Task.CompletedTask;
    }
}
