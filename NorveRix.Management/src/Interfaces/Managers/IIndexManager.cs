using System.ComponentModel;
using NorveRix.Management.Managers.Indexing.Base;
using NorveRix.Models.Enumerations;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Interfaces.Managers;

/// <summary>
/// Registered as a singleton and resolved at startup, so one instance owns each index for the whole
/// application lifetime.
/// </summary>
[AutomaticConcretionContainerRegistration(ServiceReuse.Singleton, AutoResolveAtStartup = true)]
public interface IIndexManager : INotifyPropertyChanged, IAsyncDisposable
{
    /// <summary>
    /// The name of the index, visible to users.
    /// </summary>
    string IndexName { get; }

    /// <summary>
    /// The description of the index, visible to users.
    /// </summary>
    string IndexDescription { get; }
    
    public DataTypes DataType { get; }
    
    public DataProviders Provider { get; }

    public bool BackgroundProcessing { get; }
    
    public IndexStatus Status { get; }

    /// <summary>
    /// Call to trigger rebuilding of the index, if not already in progress.
    /// </summary>
    /// <returns>Task to await</returns>
    Task RebuildIndexAsync();

    /// <summary>
    /// Adds a single anime by id; use BatchAddToIndexAsync when adding many ids at once.
    /// </summary>
    void AddToIndex(int animeId);
    
    /// <summary>
    /// Raised with the new BackgroundProcessing value whenever background work starts or stops.
    /// </summary>
    event EventHandler<bool> BackgroundProcessingStateChanged;
    
    Task BatchAddToIndexAsync(List<int> animeIds);

    /// <summary>
    /// Returns matching anime ids rather than display models, so callers must load the entries
    /// themselves.
    /// </summary>
    Task<List<int>> SearchForItemsByTitleAsync(string searchString);

    /// <summary>
    /// Rebuilds or optimizes the index, whichever the implementation chooses from its current
    /// state.
    /// </summary>
    Task RebuildOrOptimizeIndexAsync();

    Task OptimizeIndexAsync();
    
    bool CanRebuild { get; }
    
    bool CanOptimize { get; }

    DateTime LastItemAddedDate { get; }

    string LastAddedEntry { get; }

    DateTime LastRebuild { get; }

    TimeSpan LastRebuildDuration { get; }

    DateTime LastIndexOptimization { get; }

    TimeSpan LastOptimizationDuration { get; }

    TimeSpan LastSearchDuration { get; }

    string LastSearch { get; }

    int LastSearchResults { get; }
    
    /// <summary>
    /// Counts additions since the last optimization, reflecting growth since the index was last
    /// compacted.
    /// </summary>
    long ItemsAddedSinceLastOptimization { get; }
}
