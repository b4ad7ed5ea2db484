// Stand-in for VaraniumSharp's memory cache wrapper behind ReferenceCountingCacheBase (VaraniumSharp is not served here).
using System.Diagnostics;
using System.Runtime.Caching;
using VaraniumSharp.Concurrency;

namespace VaraniumSharp.Caching;

/// <summary>
///     Holds entries in a <see cref="MemoryCache" /> that never drops them by itself and loads the keys it does not
///     hold through the loaders it was given: one key through the single loader, several through the batch loader.
///     A key is loaded by one caller at a time.
/// </summary>
public sealed class MemoryCacheWrapper<T> where T : class
{
    private static readonly CacheItemPolicy KeepPolicy = new() { Priority = CacheItemPriority.NotRemovable };

    private readonly Func<List<string>, Task<Dictionary<string, T>?>> _batchLoader;
    private readonly SemaphoreSlimHelper<string> _keyLocks = new();
    private readonly MemoryCache _memoryCache = new(typeof(T).Name);
    private readonly Func<string, Task<T?>> _singleLoader;
    private readonly Lock _statisticsLock = new();
    private long _batchKeys;
    private long _batchLoads;
    private TimeSpan _batchLoadTime;
    private long _cacheHits;
    private long _cacheRequests;
    private long _singleLoads;
    private TimeSpan _singleLoadTime;

    public MemoryCacheWrapper(Func<string, Task<T?>> singleLoader,
        Func<List<string>, Task<Dictionary<string, T>?>> batchLoader)
    {
        _singleLoader = singleLoader;
        _batchLoader = batchLoader;
    }

    /// <summary>
    ///     Average number of keys handed to the batch loader.
    /// </summary>
    public double AverageBatchSize
    {
        get
        {
            lock (_statisticsLock)
            {
                return _batchLoads == 0 ? 0 : (double)_batchKeys / _batchLoads;
            }
        }
    }

    public TimeSpan AverageBatchRetrievalTime
    {
        get
        {
            lock (_statisticsLock)
            {
                return _batchLoads == 0 ? TimeSpan.Zero : _batchLoadTime / _batchLoads;
            }
        }
    }

    public TimeSpan AverageSingleRetrievalTime
    {
        get
        {
            lock (_statisticsLock)
            {
                return _singleLoads == 0 ? TimeSpan.Zero : _singleLoadTime / _singleLoads;
            }
        }
    }

    /// <summary>
    ///     Number of requested keys that were already held.
    /// </summary>
    public long CacheHits => Interlocked.Read(ref _cacheHits);

    /// <summary>
    ///     Number of keys requested through <see cref="GetAsync(string)" /> and <see cref="GetAsync(List{string})" />.
    /// </summary>
    public long CacheRequests => Interlocked.Read(ref _cacheRequests);

    public long ItemsInCache => _memoryCache.GetCount();

    internal ObjectCache Source => _memoryCache;

    internal List<string> Keys => _memoryCache.Select(x => x.Key).ToList();

    public Task<bool> ContainsKeyAsync(string key)
    {
        return Task.FromResult(_memoryCache.Contains(key));
    }

    /// <summary>
    ///     Returns the entry for the key, loading it when it is not held; null when the loader finds none.
    /// </summary>
    public async Task<T?> GetAsync(string key)
    {
        Interlocked.Increment(ref _cacheRequests);
        if (_memoryCache.Get(key) is T held)
        {
            Interlocked.Increment(ref _cacheHits);
            return held;
        }

        using (await _keyLocks.AcquireSemaphoreSlimAsync(key).ConfigureAwait(false))
        {
            // Another caller may have loaded it while this one waited for the key.
            if (_memoryCache.Get(key) is T loaded)
            {
                return loaded;
            }

            var stopwatch = Stopwatch.StartNew();
            var entry = await _singleLoader(key).ConfigureAwait(false);
            stopwatch.Stop();
            lock (_statisticsLock)
            {
                _singleLoads++;
                _singleLoadTime += stopwatch.Elapsed;
            }

            return entry is null ? null : Add(key, entry);
        }
    }

    /// <summary>
    ///     Returns the entries found for the keys; the keys not held are loaded in one batch.
    /// </summary>
    public async Task<Dictionary<string, T>> GetAsync(List<string> keys)
    {
        var result = new Dictionary<string, T>();
        var missingKeys = new List<string>();
        foreach (var key in keys.Distinct())
        {
            Interlocked.Increment(ref _cacheRequests);
            if (_memoryCache.Get(key) is T held)
            {
                Interlocked.Increment(ref _cacheHits);
                result[key] = held;
            }
            else
            {
                missingKeys.Add(key);
            }
        }

        if (missingKeys.Count == 0)
        {
            return result;
        }

        // Key locks are taken in one order, so two batches never wait on each other crosswise.
        missingKeys.Sort(StringComparer.Ordinal);
        var keyLocks = new List<IDisposable>();
        try
        {
            foreach (var key in missingKeys)
            {
                keyLocks.Add(await _keyLocks.AcquireSemaphoreSlimAsync(key).ConfigureAwait(false));
            }

            var keysToLoad = new List<string>();
            foreach (var key in missingKeys)
            {
                if (_memoryCache.Get(key) is T loaded)
                {
                    result[key] = loaded;
                }
                else
                {
                    keysToLoad.Add(key);
                }
            }

            if (keysToLoad.Count > 0)
            {
                var requested = keysToLoad.ToHashSet();
                var stopwatch = Stopwatch.StartNew();
                var entries = await _batchLoader(keysToLoad).ConfigureAwait(false);
                stopwatch.Stop();
                lock (_statisticsLock)
                {
                    _batchLoads++;
                    _batchKeys += keysToLoad.Count;
                    _batchLoadTime += stopwatch.Elapsed;
                }

                foreach (var (key, entry) in entries ?? [])
                {
                    if (entry is not null && requested.Contains(key))
                    {
                        result[key] = Add(key, entry);
                    }
                }
            }
        }
        finally
        {
            keyLocks.ForEach(x => x.Dispose());
        }

        return result;
    }

    /// <summary>
    ///     Returns the entries held for the keys without loading any.
    /// </summary>
    public List<T> GetForKeysAlreadyInCache(IEnumerable<string> keys)
    {
        var result = new List<T>();
        foreach (var key in keys)
        {
            if (_memoryCache.Get(key) is T held)
            {
                result.Add(held);
            }
        }

        return result;
    }

    internal T? Remove(string key)
    {
        return _memoryCache.Remove(key) as T;
    }

    private T Add(string key, T entry)
    {
        return _memoryCache.AddOrGetExisting(key, entry, KeepPolicy) as T ?? entry;
    }
}
