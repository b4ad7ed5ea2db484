// Stand-in for VaraniumSharp's ReferenceCountingCacheBase (VaraniumSharp is not served here).
using System.Collections.Concurrent;
using System.Globalization;
using System.Runtime.Caching;
using Serilog;
using VaraniumSharp.Interfaces.Caching;

namespace VaraniumSharp.Caching;

/// <summary>
///     Keeps entries in memory under their id as an invariant-culture string and loads missing ones through the
///     overridden loaders. Every entry handed out by <see cref="RetrieveEntryItemAsync" /> or
///     <see cref="RetrieveEntryItemsAsync" /> counts one reference to its id until <see cref="EntryNoLongerUsed" />;
///     <see cref="EntryCache" /> takes none. Every retention period the entries nobody holds are evicted and handed
///     to <see cref="CacheItemRemoved" />.
/// </summary>
public abstract class ReferenceCountingCacheBase<T> : IReferenceCountingCache<T> where T : class, ICacheEntry
{
    private readonly TimeSpan _cacheRetentionPeriod;
    // Guards the reference counts together with the eviction's check, so an entry is never evicted between a
    // caller taking its reference and reading it.
    private readonly Lock _referenceLock = new();
    private readonly Timer _evictionTimer;

    protected ReferenceCountingCacheBase(TimeSpan cacheRetentionPeriod)
    {
        _cacheRetentionPeriod = cacheRetentionPeriod;
        EntryCache = new MemoryCacheWrapper<T>(RetrieveEntryFromRepositoryAsync, RetrieveEntriesFromRepositoryAsync);
        NextCacheEvictionTime = DateTime.Now.Add(cacheRetentionPeriod);
        _evictionTimer = new Timer(_ => EvictUnusedEntries(), null, cacheRetentionPeriod, cacheRetentionPeriod);
    }

    public TimeSpan AverageBatchRetrievalTime => EntryCache.AverageBatchRetrievalTime;

    public double AverageBatchSize => EntryCache.AverageBatchSize;

    public TimeSpan AverageSingleRetrievalTime => EntryCache.AverageSingleRetrievalTime;

    public long ItemsInCache => EntryCache.ItemsInCache;

    /// <summary>
    ///     Number of entries evicted by the last eviction run.
    /// </summary>
    public int LastEvictionSize { get; private set; }

    /// <summary>
    ///     When the last eviction ran; <see cref="DateTime.MinValue" /> before the first.
    /// </summary>
    public DateTime LastEvictionTime { get; private set; }

    public DateTime NextCacheEvictionTime { get; private set; }

    protected MemoryCacheWrapper<T> EntryCache { get; }

    /// <summary>
    ///     References held per id; an id leaves the dictionary when its last reference is dropped.
    /// </summary>
    protected ConcurrentDictionary<int, int> ItemReferenceCount { get; } = new();

    public void EntryNoLongerUsed(int id)
    {
        lock (_referenceLock)
        {
            if (!ItemReferenceCount.TryGetValue(id, out var count))
            {
                return;
            }

            if (count > 1)
            {
                ItemReferenceCount[id] = count - 1;
            }
            else
            {
                ItemReferenceCount.TryRemove(id, out _);
            }
        }
    }

    public async Task<T?> RetrieveEntryItemAsync(int id)
    {
        AddReferences([id]);
        T? entry = null;
        try
        {
            entry = await EntryCache.GetAsync(ToKey(id)).ConfigureAwait(false);
        }
        finally
        {
            if (entry is null)
            {
                EntryNoLongerUsed(id);
            }
        }

        return entry;
    }

    public async Task<List<T>> RetrieveEntryItemsAsync(List<int> ids)
    {
        AddReferences(ids);
        Dictionary<string, T> entries;
        try
        {
            entries = await EntryCache.GetAsync(ids.Select(ToKey).ToList()).ConfigureAwait(false);
        }
        catch
        {
            ids.ForEach(EntryNoLongerUsed);
            throw;
        }

        var result = new List<T>();
        foreach (var id in ids)
        {
            if (entries.TryGetValue(ToKey(id), out var entry))
            {
                result.Add(entry);
            }
            else
            {
                EntryNoLongerUsed(id);
            }
        }

        return result;
    }

    public abstract Task<bool> SaveReadmodelAsync(IEntity entry);

    public abstract Task<Dictionary<int, bool>> SaveReadmodelsAsync(List<IEntity> entries);

    /// <summary>
    ///     Whether the cache holds the entry with the id now; takes no reference and loads nothing.
    /// </summary>
    protected Task<bool> ContainsKeyAsync(int id)
    {
        return EntryCache.ContainsKeyAsync(ToKey(id));
    }

    /// <summary>
    ///     Called for every entry the eviction removed.
    /// </summary>
    protected abstract void CacheItemRemoved(CacheEntryRemovedArguments removedEntryDetails);

    /// <summary>
    ///     Loads the entries for the keys the cache does not hold; keys without an entry are left out.
    /// </summary>
    protected abstract Task<Dictionary<string, T>?> RetrieveEntriesFromRepositoryAsync(List<string> keys);

    /// <summary>
    ///     Loads the entry for a key the cache does not hold; null when there is none.
    /// </summary>
    protected abstract Task<T?> RetrieveEntryFromRepositoryAsync(string key);

    private static string ToKey(int id) => id.ToString(CultureInfo.InvariantCulture);

    private void AddReferences(IEnumerable<int> ids)
    {
        lock (_referenceLock)
        {
            foreach (var id in ids)
            {
                ItemReferenceCount.AddOrUpdate(id, 1, (_, count) => count + 1);
            }
        }
    }

    private void EvictUnusedEntries()
    {
        var evicted = new List<CacheItem>();
        foreach (var key in EntryCache.Keys)
        {
            lock (_referenceLock)
            {
                if (int.TryParse(key, NumberStyles.Integer, CultureInfo.InvariantCulture, out var id)
                    && ItemReferenceCount.ContainsKey(id))
                {
                    continue;
                }

                if (EntryCache.Remove(key) is { } entry)
                {
                    evicted.Add(new CacheItem(key, entry));
                }
            }
        }

        LastEvictionSize = evicted.Count;
        LastEvictionTime = DateTime.Now;
        NextCacheEvictionTime = LastEvictionTime.Add(_cacheRetentionPeriod);

        foreach (var item in evicted)
        {
            try
            {
                CacheItemRemoved(new CacheEntryRemovedArguments(EntryCache.Source, CacheEntryRemovedReason.Removed, item));
            }
            catch (Exception e)
            {
                Log.ForContext(GetType()).Error(e, "Handling the eviction of {CacheKey} failed", item.Key);
            }
        }
    }
}
