/*
 * Caches per-anime UserData in a reference-counting cache whose keys are anime provider ids as
 * strings. Cache misses are loaded by the two repository overrides from the user data repository,
 * always for the current display provider. Saves go straight to the repository, and a single
 * successful save raises UserDataUpdated. The rebuild path reuses entries already cached and loads
 * only the rest from the repository. The remaining queries pass through to the repository
 * uncached.
 */
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Caching;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Models.Enumerations;
using NorveRix.Models.User;
using NorveRix.Repository.Interfaces;
using NorveRix.Settings.Interfaces.Performance;
using NorveRix.Settings.Interfaces.Provider;
using PropertyChanged;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Caching;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.Caching;
using ILogger = Serilog.ILogger;

namespace NorveRix.Management.Caches;

/// <summary>
///     Caching class for user data for anime
/// </summary>
/// <seealso cref="ReferenceCountingCacheBase{TModel}" />
/// <seealso cref="ICacheInformation" />
[AutomaticContainerRegistration(typeof(IUserDataCache), ServiceReuse.Singleton)]
public sealed class UserDataCache : ReferenceCountingCacheBase<UserData>, IUserDataCache, INotifyPropertyChanged
{
    /// <summary>
    /// Logger scoped to this class.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Its DisplayProvider decides which provider's user data every load reads.
    /// </summary>
    private readonly IProviderManager _providerManager;
    /// <summary>
    /// Source of the user data repository for every query and save.
    /// </summary>
    private readonly IRepositoryManager _repositoryManager;

    /// <summary>
    ///     Initializes a new instance of the <see cref="UserDataCache" /> class.
    /// </summary>
    /// <param name="repositoryManager">The repository manager.</param>
    /// <param name="performanceManager">The performance manager.</param>
    /// <param name="logger">The logger.</param>
    /// <param name="providerManager">The provider manager.</param>
    public UserDataCache(IRepositoryManager repositoryManager, ILogger logger,
        IPerformanceManager performanceManager, IProviderManager providerManager) : base(
        performanceManager.CacheEvictionDuration)
    {
        _repositoryManager = repositoryManager;
        _providerManager = providerManager;
        _logger = logger.ForContext<UserDataCache>();
    }

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <inheritdoc />
    public event EventHandler<UserData?>? UserDataUpdated;

    /// <inheritdoc />
    public string CacheDescription => "The user data cache is a low level cache that NORVERIX uses " +
                                      "to manage user data entries.";

    /// <inheritdoc />
    public string CacheHitRate =>
        $"{EntryCache.CacheHits} hits of {EntryCache.CacheRequests} requests " +
        $"({(EntryCache.CacheRequests == 0 ? "0" : (EntryCache.CacheHits * 100 / EntryCache.CacheRequests).ToString())}%)";

    /// <inheritdoc />
    public string CacheName => "UserData";

    /// <inheritdoc />
    public async Task<List<int>> GetAnimeIdsForWatchStatusAsync(WatchStatus watchStatus)
    {
        // Pass-through query; results are not cached.
        return await _repositoryManager.RetrieveUserDataRepository().GetAnimeIdsForWatchStateAsync(watchStatus)
            .ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<List<int>> GetProviderIdsForAnimeWithMissingEpisodesAsync()
    {
        // Pass-through query; results are not cached.
        return await _repositoryManager.RetrieveUserDataRepository().GetProviderIdsForAnimeWithMissingEpisodesAsync()
            .ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<UserData?> GetUserDataByIdAsync(int userDataId)
    {
        // The cache is keyed by anime provider id, so the user data id is first mapped to one; an
        // unknown id yields null.
        var providerIdMaybe = await _repositoryManager.RetrieveUserDataRepository()
            .GetProviderIdForUserDataAsync(userDataId).ConfigureAwait(false);
        if (providerIdMaybe == null) return null;

        return await RetrieveEntryItemAsync(providerIdMaybe.Value).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<List<UserData>> RetrieveUserDataForRebuildAsync(List<int> animeIds)
    {
        // Keys use the invariant culture to match cache keys; only entries already in the cache
        // are returned.
        var cacheEntries =
            EntryCache.GetForKeysAlreadyInCache(animeIds.Select(x => x.ToString(CultureInfo.InvariantCulture)));
        // Provider ids that were found in the cache.
        var finalAnimeIds = cacheEntries.Select(x => x.ProviderId).ToList();
        // Except also removes duplicates, e.g. requested [3,3,4] with 4 cached gives missing [3].
        var missingAnimeIds = animeIds.Except(finalAnimeIds).ToList();

        if (missingAnimeIds.Count > 0)
        {
            // Missing entries are read for the display provider and appended after the cached
            // ones.
            var entries = await _repositoryManager.RetrieveUserDataRepository()
                .GetUserDataForAnimeAsync(missingAnimeIds, _providerManager.DisplayProvider).ConfigureAwait(false);
            cacheEntries.AddRange(entries);
        }

        return cacheEntries;
    }

    /// <inheritdoc />
    public override async Task<bool> SaveReadmodelAsync(IEntity entry)
    {
        // Only UserData can be saved; any other entity throws before the repository is called.
        if (entry is not UserData userData)
            throw new InvalidOperationException("Provided entry is not a UserData entry. Cannot process.");

        var retVal = await _repositoryManager.RetrieveUserDataRepository().AddOrUpdateAsync(userData)
            .ConfigureAwait(false);
        // Listeners are told only when the repository reports the save succeeded.
        if (retVal) UserDataUpdated?.Invoke(this, userData);
        return retVal;
    }

    /// <inheritdoc />
    public override async Task<Dictionary<int, bool>> SaveReadmodelsAsync(List<IEntity> entries)
    {
        // Entries that are not UserData become null here.
        var items = entries.Select(x => x as UserData).ToList();

        var nonNullEntries = items.Where(x => x != null).Select(x => x!).ToList();

        // A single entry of another type aborts the whole batch before anything is written.
        if (nonNullEntries.Count < entries.Count())
            throw new InvalidOperationException("Some entries are not FileCollection entries and cannot be processed");

        var retVal = await _repositoryManager.RetrieveUserDataRepository().BatchAddOrUpdateAsync(nonNullEntries)
            .ConfigureAwait(false);
        // The batch returns one flag, so every id maps to it, e.g. two saved entries give
        // {id1:true, id2:true}; a repeated id makes ToDictionary throw.
        return nonNullEntries.Select(x => new
                { key = x.Id, value = retVal })
            .ToDictionary(x => x.key, z => z.value);
    }

    /// <inheritdoc />
    protected override void CacheItemRemoved(CacheEntryRemovedArguments removedEntryDetails)
    {
        //Ignored
    }

    /// <inheritdoc />
    protected override async Task<Dictionary<string, UserData>> RetrieveEntriesFromRepositoryAsync(List<string> keys)
    {
        // Sorting happens on the strings before parsing, so ["9","10"] is ordered as "10" then
        // "9"; a non-numeric key makes int.Parse throw.
        var animeIds = keys.OrderBy(x => x).Select(int.Parse).ToList();
        _logger.Verbose("Retrieving entries from the database for {KeyCount} keys.", animeIds.Count);

        // Results are keyed by provider id text; requested anime with no user data simply have no
        // entry.
        return (await _repositoryManager.RetrieveUserDataRepository()
                .GetUserDataForAnimeAsync(animeIds, _providerManager.DisplayProvider).ConfigureAwait(false))
            .ToDictionary(x => x.ProviderId.ToString(), x => x);
    }

    /// <inheritdoc />
    protected override async Task<UserData?> RetrieveEntryFromRepositoryAsync(string key)
    {
        // The cache key is parsed back into the anime id used by the repository.
        var animeId = int.Parse(key);
        return await _repositoryManager.RetrieveUserDataRepository()
            .GetUserDataForAnimeAsync(animeId, _providerManager.DisplayProvider).ConfigureAwait(false);
    }
}
