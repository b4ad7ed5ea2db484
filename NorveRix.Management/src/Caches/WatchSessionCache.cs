/*
 * Caches watch sessions per anime, keyed by the anime id as an invariant-culture string, and
 * loads, saves and clears them through the watch session repository. Every repository query is
 * limited to the provider manager's current DisplayProvider. The base reference-counting cache
 * calls the two protected retrieval overrides to fill EntryCache. The save overrides write the
 * models' sessions back to the repository. DeleteAllSessionsAsync deletes the stored sessions
 * first and only then empties the session lists of models already held by the cache.
 */
using System.Globalization;
using System.Runtime.Caching;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Models;
using NorveRix.Models.DisplayModels;
using NorveRix.Repository.Interfaces;
using NorveRix.Settings.Interfaces.Performance;
using NorveRix.Settings.Interfaces.Provider;
using PropertyChanged;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Caching;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Management.Caches;

/// <summary>
///     The watch session cache is a low level cache that provides watch sessions for anime entries. This type is
///     configured as a singleton.
/// </summary>
/// <inheritdoc cref="ReferenceCountingCacheBase{TEntryType}" />
[AutomaticContainerRegistration(typeof(IWatchSessionCache), ServiceReuse.Singleton)]
[AddINotifyPropertyChangedInterface]
public sealed class WatchSessionCache : ReferenceCountingCacheBase<WatchSessionDisplayModel>, IWatchSessionCache
{
    ///<inheritdoc />
    public string CacheDescription =>
        "The watch session cache is a low level cache that NORVERIX uses to manage the watch sessions for anime entries.";

    ///<inheritdoc />
    public string CacheHitRate => $"{EntryCache.CacheHits} hits of {EntryCache.CacheRequests} requests ({(EntryCache.CacheRequests == 0 ? "0" : (object)(EntryCache.CacheHits * 100 / EntryCache.CacheRequests))}%)";

    ///<inheritdoc />
    public string CacheName => "Watch Session Cache";

    /// <summary>
    /// Runs the clearing of cached session lists through ExecuteOnDispatcherQueue instead of
    /// directly on the thread that resumes after the await.
    /// </summary>
    private readonly DispatcherQueueHelper _dispatcherQueueHelper;
    private readonly ILogger _logger;
    /// <summary>
    /// Supplies DisplayProvider, which every repository query here passes along, so results follow
    /// whichever provider is current at call time.
    /// </summary>
    private readonly IProviderManager _providerManager;
    private readonly IRepositoryManager _repositoryManager;

    ///<inheritdoc />
    public WatchSessionCache(IRepositoryManager repositoryManager, IPerformanceManager performanceManager,
                             IProviderManager providerManager, ILogger logger, DispatcherQueueHelper dispatcherQueueHelper)
        : base(performanceManager.CacheEvictionDuration)
    {
        _repositoryManager = repositoryManager;
        _providerManager = providerManager;
        _dispatcherQueueHelper = dispatcherQueueHelper;
        // Tags every log event from this class with its type as the source context.
        _logger = logger.ForContext<WatchSessionCache>();
    }

    /// <summary>
    ///     Deletes all watch sessions from the cache and the repository. This is used when the user wants to reset
    ///     their watch session data.
    /// </summary>
    public async Task DeleteAllSessionsAsync()
    {
        // The repository delete runs first, and its boolean result decides whether cached models
        // are touched at all.
        var result = await _repositoryManager.RetrieveWatchSessionRepository().DeleteAllWatchSessionsAsync()
                                             .ConfigureAwait(false);

        // The keys in ItemReferenceCount are the ids of entries currently referenced. When none
        // are referenced, only the repository delete happens.
        if (result && !ItemReferenceCount.IsEmpty)
        {
            // Retrieve entries from the database. We do not want to actually delete entries in the cache
            // because other services might be actively using the entry. They just need to be cleared of their sessions
            var keys = ItemReferenceCount.Select(x => x.Key.ToString(CultureInfo.InvariantCulture)).ToList();

            // Fetches the referenced models in one call using the same invariant-culture string
            // keys the retrieval overrides produce.
            var retrievedEntries = await EntryCache.GetAsync(keys).ConfigureAwait(false);

            foreach (var entry in retrievedEntries)
            {
                // The models stay in the cache for existing holders, and only their WatchSessions
                // collections are emptied.
                _dispatcherQueueHelper.ExecuteOnDispatcherQueue(() => entry.Value.WatchSessions.Clear());
            }
        }
    }

    ///<inheritdoc />
    public async Task<List<int>> GetAnimeIdsWithoutWatchSessionAsync()
        => await _repositoryManager.RetrieveWatchSessionRepository()
                                   .GetProviderAnimeIdsWithoutSessionAsync(_providerManager.DisplayProvider)
                                   .ConfigureAwait(false);

    ///<inheritdoc />
    public async Task<Dictionary<int, int>> GetCompletedWatchSessionsPerAnimeAsync()
        => await _repositoryManager.RetrieveWatchSessionRepository()
                                   .GetCompletedWatchSessionsPerAnimeAsync(_providerManager.DisplayProvider)
                                   .ConfigureAwait(false);

    /// <inheritdoc />
    public async Task<(WatchSessionDisplayModel? watchSession, int? watchSessionId)> GetWatchSessionByWatchEntryIdAsync(int watchEntryId)
    {
        // The repository gives both ids as nullable, and either may be null when the watch entry
        // has no session.
        var (watchSessionId, animeId) = await _repositoryManager.RetrieveWatchSessionRepository()
                                                                .GetWatchSessionForWatchEntryAsync(watchEntryId)
                                                                .ConfigureAwait(false);

        // Both nulls are returned together, so a caller never gets a session id without a model or
        // a model without a session id.
        if (animeId == null || watchSessionId == null)
        {
            return (null, null);
        }

        // The model is keyed by anime id, so it holds all sessions for that anime, and the
        // returned session id identifies the one linked to the watch entry.
        return (await RetrieveEntryItemAsync(animeId.Value).ConfigureAwait(false), watchSessionId);
    }

    ///<inheritdoc />
    public override async Task<bool> SaveReadmodelAsync(IEntity entry)
    {
        // Accepts only WatchSessionDisplayModel and throws for any other entity, rather than
        // returning false.
        if (entry is not WatchSessionDisplayModel watchSessionDisplayModel)
        {
            throw new InvalidOperationException("Provided entry is not a WatchSessionDisplayModel. Cannot process");
        }

        var watchSessions = watchSessionDisplayModel.WatchSessions;

        // With no sessions the method returns false without calling the repository.
        if (watchSessions.Count == 0)
        {
            _logger.Warning("No watch sessions found. Not saving");
            return false;
        }

        var repository = _repositoryManager.RetrieveWatchSessionRepository();

        // Picks the call by count. For example, one session goes to
        // AddOrUpdateAsync(watchSessions[0]), and three go to BatchAddOrUpdateAsync as one list.
        return await (watchSessions.Count == 1
                ? repository.AddOrUpdateAsync(watchSessions[0])
                : repository.BatchAddOrUpdateAsync(watchSessions))
           .ConfigureAwait(false);
    }

    ///<inheritdoc />
    public override async Task<Dictionary<int, bool>> SaveReadmodelsAsync(List<IEntity> entries)
    {
        // The as cast turns every non-matching entry, and every null entry, into null.
        var watchSessionDisplayModels = entries.Select(x => x as WatchSessionDisplayModel).ToList();

        var nonNullEntries = watchSessionDisplayModels.Where(x => x is not null).Select(x => x!).ToList();

        // For example, five entries where one is another entity type leave four non-null models,
        // and 4 < 5 throws before anything is saved.
        if (nonNullEntries.Count < entries.Count)
        {
            throw new InvalidOperationException(
                "Some entries are not WatchSessionDisplayModel entries and cannot be processed");
        }

        var repository = _repositoryManager.RetrieveWatchSessionRepository();

        // Flattens the sessions of all models into one list, so the whole save is a single batch
        // call.
        var toSave = nonNullEntries.SelectMany(x => x.WatchSessions).ToList();

        var result = await repository.BatchAddOrUpdateAsync(toSave).ConfigureAwait(false);

        // Each model id is mapped to the same single batch result. Two models with the same Id
        // would make ToDictionary throw.
        return nonNullEntries.Select(x => new { x.Id, result }).ToDictionary(x => x.Id, z => z.result);
    }

    ///<inheritdoc />
    protected override void CacheItemRemoved(CacheEntryRemovedArguments removedEntryDetails) {}

    ///<inheritdoc />
    protected override async Task<Dictionary<string, WatchSessionDisplayModel>> RetrieveEntriesFromRepositoryAsync(
        List<string> keys)
    {
        // The keys are sorted as strings before parsing, so ["9","10"] becomes [10, 9]. int.Parse
        // throws on a key that is not an integer.
        var intKeys = keys.OrderBy(x => x).Select(int.Parse).ToList();

        _logger.Verbose("Retrieving entries from the database for {KeyCount} keys.", intKeys.Count);

        // A single query returns the sessions for all requested anime ids, grouped by id.
        var watchSessionsForAnimeIds = await _repositoryManager.RetrieveWatchSessionRepository()
                                                               .GetWatchSessionsForAnimeAsync(intKeys,
                                                                    _providerManager.DisplayProvider)
                                                               .ConfigureAwait(false);

        // KEY is AnimeId, VALUE is a list of watch sessions for that anime
        return watchSessionsForAnimeIds.Select(x =>
                                           new
                                           {
                                               Key = x.Key.ToString(CultureInfo.InvariantCulture),
                                               Value = new WatchSessionDisplayModel(x.Key, x.Value)
                                           })
                                       .ToDictionary(x => x.Key, z => z.Value);
    }

    /// <inheritdoc />
    protected override async Task<WatchSessionDisplayModel> RetrieveEntryFromRepositoryAsync(string key)
    {
        // Uses the same string-to-int conversion as the batch overload, so a non-numeric key
        // throws here too.
        var intKey = int.Parse(key);

        var watchSessions = await _repositoryManager.RetrieveWatchSessionRepository()
                                                    .GetWatchSessionsForAnimeAsync(intKey,
                                                         _providerManager.DisplayProvider)
                                                    .ConfigureAwait(false);

        // Always builds a new model for the requested id from whatever list the repository
        // returned.
        return new WatchSessionDisplayModel(intKey, watchSessions);
    }
}
