/*
 * Keeps a cache of models built from provider entities, and persists those entities through a
 * repository that subclasses choose per provider. When a saved entity belongs to the display
 * provider and its key is already cached, the cached model is refreshed through UpdateEntryAsync.
 * Saves never add new keys to the cache. On a cache miss, entities are read in batches from the
 * display provider's repository and turned into models by CreateNewModel. Subclasses supply the
 * repository lookup, model creation and in-place update, and the retention period goes to the base
 * cache.
 */
using System.Collections.Concurrent;
using System.Globalization;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;
using NorveRix.Repository.Interfaces;
using NorveRix.Settings.Interfaces.Performance;
using NorveRix.Settings.Interfaces.Provider;
using Serilog;
using VaraniumSharp.Caching;
using VaraniumSharp.Extensions;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Management.CacheBase;

public abstract class CacheBase<T, TX> : ReferenceCountingCacheBase<TX>
    where T : class, IProviderEntity
    where TX : class, ICacheEntry
{
    protected CacheBase(TimeSpan cacheRetentionPeriod, IRepositoryManager repositoryManager, ILogger logger,
        IProviderManager providerManager,
        IPerformanceManager performanceManager) : base(cacheRetentionPeriod)
    {
        RepositoryManager = repositoryManager;
        Logger = logger;
        ProviderManager = providerManager;
        PerformanceManager = performanceManager;
    }

    /// <summary>
    /// Integer percentage, e.g. 7 hits of 9 requests gives 700 / 9 = 77%; with no requests it shows
    /// 0 so nothing is divided by zero.
    /// </summary>
    public string CacheHitRate =>
        $"{EntryCache.CacheHits} hits of {EntryCache.CacheRequests} requests ({(EntryCache.CacheRequests == 0 ? "0" : EntryCache.CacheHits * 100 / EntryCache.CacheRequests)}%)";

    protected ILogger Logger { get; }

    protected IPerformanceManager PerformanceManager { get; }

    protected IProviderManager ProviderManager { get; }

    protected IRepositoryManager RepositoryManager { get; }

    public override async Task<bool> SaveReadmodelAsync(IEntity entry)
    {
        // An entry of the wrong type throws rather than being skipped, so nothing is written for
        // it.
        if (entry is not T typedEntry)
        {
            throw new InvalidOperationException(
                "Entry is not a IProviderEntity and cannot be processed");
        }

        var result = await GetRepository(typedEntry.Provider).AddOrUpdateAsync(typedEntry).ConfigureAwait(false);
        var entryIdString = entry.Id.ToString(CultureInfo.InvariantCulture);
        // Only display-provider entries are mirrored in the cache. Other providers are persisted
        // only, and the cache is refreshed only for keys it already holds.
        if (typedEntry.Provider == ProviderManager.DisplayProvider && await EntryCache.ContainsKeyAsync(entryIdString)
                .ConfigureAwait(false))
        {
            var entryToUpdateCache = await EntryCache.GetAsync(entryIdString).ConfigureAwait(false);

            // A null cache value is logged at debug level and left alone; the repository write has
            // already happened.
            if (entryToUpdateCache != null)
            {
                await UpdateEntryAsync(entryToUpdateCache, typedEntry).ConfigureAwait(false);
            }
            else
            {
                Logger.Debug("Cache entry was not updated for {Provider} with {EntryId}", typedEntry.Provider,
                    typedEntry.Id);
            }
        }

        return result;
    }

    public override async Task<Dictionary<int, bool>> SaveReadmodelsAsync(List<IEntity> entries)
    {
        // Any entry that is not a T drops out here, making the count smaller than the input and
        // triggering the exception below.
        var nonNullEntries = entries.Select(x => x as T).Where(x => x != null).Select(x => x!).ToList();
        if (nonNullEntries.Count < entries.Count)
        {
            throw new InvalidOperationException("Some entries are not IProviderEntity entries and cannot be processed");
        }

        if (nonNullEntries.Count == 0)
        {
            return new Dictionary<int, bool>();
        }

        // The first entry picks the repository and, below, the cache check, so all entries are
        // assumed to share its provider.
        var repo = GetRepository(nonNullEntries[0].Provider);
        // For example, 250 entries with a batch size of 100 give 250 / 100 + 1 = 3 batches of 100,
        // 100 and 50.
        var batches = nonNullEntries.Count / PerformanceManager.BatchSize + 1;

        var resultCollection = new List<(int Id, T Entry, bool Result)>();

        for (var i = 0; i < batches; i++)
        {
            var batchEntries = nonNullEntries.Skip(PerformanceManager.BatchSize * i)
                .Take(PerformanceManager.BatchSize).ToList();
            var result = await repo.BatchAddOrUpdateAsync(batchEntries).ConfigureAwait(false);
            // Every entry in a batch is recorded with that batch's single result.
            resultCollection.AddRange(batchEntries.Select(x => (x.Id, x, result)));
        }

        if (nonNullEntries[0].Provider == ProviderManager.DisplayProvider)
        {
            var entriesToBeUpdated = EntryCache.GetForKeysAlreadyInCache(nonNullEntries.Select(x =>
                x.Id.ToString(CultureInfo.InvariantCulture)));

            foreach (var entryToUpdate in entriesToBeUpdated)
            {
                // Find returns a default tuple with Id 0 when no successful save matches. The id >
                // 0 check therefore skips entries whose batch failed, and also any entry whose Id
                // is zero or less.
                var (id, entry, _) = resultCollection.Find(x => x.Id == entryToUpdate.Id && x.Result);
                if (id > 0)
                {
                    Logger.Debug("Updating cache entry for {EntryId}", id);
                    await UpdateEntryAsync(entryToUpdate, entry).ConfigureAwait(false);
                }
            }
        }

        // Duplicate Ids in the input make ToDictionary throw.
        return resultCollection.ToDictionary(pair => pair.Id, pair => pair.Result);
    }

    /// <summary>
    /// Builds the cache model for an entity; it is called from parallel threads when entries are
    /// loaded in bulk.
    /// </summary>
    protected abstract TX CreateNewModel(T entry);

    /// <summary>
    /// Keys must be integer strings, since int.Parse throws on anything else.
    /// </summary>
    protected override async Task<Dictionary<string, TX>> RetrieveEntriesFromRepositoryAsync(List<string> keys)
    {
        Logger.Verbose("Retrieving {KeyCount} entries from the database", keys.Count);

        var repo = GetRepository(ProviderManager.DisplayProvider);
        var batches = keys.Count / PerformanceManager.BatchSize + 1;

        var entries = new List<T>();
        Logger.Debug("Retrieval will be done in {BatchCount} batches", batches);
        for (var i = 0; i < batches; i++)
        {
            Logger.Debug("Retrieving batch {BatchNumber}", i + 1);
            var batchWithOffset = keys.Skip(PerformanceManager.BatchSize * i).Take(PerformanceManager.BatchSize)
                .Select(int.Parse);
            var entryBatch = await repo.GetBatchAsync(batchWithOffset).ConfigureAwait(false);
            entries.AddRange(entryBatch);
        }

        var resultDictionary = new ConcurrentDictionary<string, TX>();
        // Models are built in parallel, so a ConcurrentDictionary collects them. For a duplicate
        // Id, TryAdd keeps whichever model arrives first.
        Parallel.ForEach(entries, PerformanceManager.GetParallelOptionsForMaxThreads(CancellationToken.None),
            entry =>
            {
                var key = entry.Id.ToString(CultureInfo.InvariantCulture);
                resultDictionary.TryAdd(key, CreateNewModel(entry));
            });
        // Copied into a plain Dictionary to match the return type.
        return resultDictionary.ToDictionary(pair => pair.Key, pair => pair.Value);
    }

    /// <summary>
    /// Chooses the repository for the given provider. Reads always use the display provider.
    /// </summary>
    protected abstract IBatchRepository<T> GetRepository(DataProviders provider);

    protected override async Task<TX?> RetrieveEntryFromRepositoryAsync(string key)
    {
        var id = int.Parse(key);
        Logger.Verbose("Retrieving entry from database for {EntryId}", id);
        // Single-key misses read from the display provider's repository, as batch reads do.
        var entryModel = await GetRepository(ProviderManager.DisplayProvider).GetByIdAsync(id).ConfigureAwait(false);
        if (entryModel != null)
        {
            return CreateNewModel(entryModel);
        }

        // An unknown id yields null instead of an exception.
        return default;
    }

    /// <summary>
    /// Applies a freshly saved entity to an existing cache model in place.
    /// </summary>
    protected abstract Task UpdateEntryAsync(TX cacheEntry, T updateEntry);
}
