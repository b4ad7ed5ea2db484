using System.ComponentModel;

namespace NorveRix.Management.Interfaces.Caches;

/// <summary>
/// The name, description and statistics of a cache, as the cache statistics page shows them.
/// </summary>
public interface ICacheInformation : INotifyPropertyChanged
{
    TimeSpan AverageBatchRetrievalTime { get; }
    double AverageBatchSize { get; }
    TimeSpan AverageSingleRetrievalTime { get; }
    string CacheDescription { get; }
    string CacheHitRate { get; }
    string CacheName { get; }
    long ItemsInCache { get; }
    int LastEvictionSize { get; }
    DateTime LastEvictionTime { get; }
    DateTime NextCacheEvictionTime { get; }
}
