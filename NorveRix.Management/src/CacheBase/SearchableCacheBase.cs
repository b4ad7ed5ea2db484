using System.Diagnostics.CodeAnalysis;
using VaraniumSharp.Interfaces.Caching;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;
using NorveRix.Repository.Interfaces;
using NorveRix.Settings.Interfaces.Performance;
using NorveRix.Settings.Interfaces.Provider;
using Serilog;
using NorveRix.Management.Interfaces.Managers;

namespace NorveRix.Management.CacheBase;

#pragma warning disable CA1001
/// <summary>
/// Base class for caches whose entries can be searched by text
/// </summary>
public abstract class SearchableCacheBase<T, TX> : CacheBase<T, TX>
    where T: class, IProviderEntity
    where TX: class, ICacheEntry
{
    /// <summary>
    /// Only index managers whose DataType matches this cache are kept, so lookups by provider below
    /// never reach another data type's index.
    /// </summary>
    private readonly List<IIndexManager> _indexManagers;

    private readonly DataTypes _dataType;
    private readonly IIndexManager? _primaryIndexManager;
    /// <summary>
    /// Providers already warned about for a missing index, so the warning is written once per
    /// provider rather than on every save.
    /// </summary>
    private readonly List<DataProviders> _missingIndexLogged = new List<DataProviders>();
    private bool _canSearch;
    
    /// <summary>
    /// Fires when the backend has determined that we can run a search on this cache
    /// </summary>
    public event EventHandler<bool>? CanSearchChanged;
    
    /// <summary>
    /// Flag stating whether not we can search this cache for items based on a text search
    /// </summary>
    public bool CanSearch
    {
        get => _canSearch;
        // Every assignment raises CanSearchChanged, even when the value is unchanged, so listeners
        // may see repeated true or false notifications.
        private set
        {
            _canSearch = value;
            CanSearchChanged?.Invoke(this, value);
        }
    }
    
    /// <summary>
    /// Basic constructor for the search able cache base
    /// </summary>
    /// <param name="cacheRetentionPeriod">How long to hold cache items</param>
    /// <param name="repositoryManager">RepositoryManager</param>
    /// <param name="logger">Seq logger</param>
    /// <param name="providerManager">IProviderManager</param>
    /// <param name="performanceManager">IPerformanceManager</param>
    /// <param name="indexManagers">Available index managers</param>
    /// <param name="cacheDataType">The data type the cache will be handling</param>
    protected SearchableCacheBase(TimeSpan cacheRetentionPeriod, IRepositoryManager repositoryManager, ILogger logger,
        IProviderManager providerManager, IPerformanceManager performanceManager, IIndexManager[] indexManagers,
        DataTypes cacheDataType) :
        base(cacheRetentionPeriod, repositoryManager, logger, providerManager, performanceManager) 
    {
        _dataType = cacheDataType;
        _indexManagers = indexManagers.Where(x => x.DataType == cacheDataType).ToList();
        // Searches always go through the index of the display provider chosen at construction; if
        // that provider changes later, this reference does not follow it.
        _primaryIndexManager = _indexManagers.Find(x => x.Provider == providerManager.DisplayProvider);
        if (_primaryIndexManager != null)
        {
            _primaryIndexManager.BackgroundProcessingStateChanged += PrimaryIndexManagerOnBackgroundProcessingStateChanged;
        }
        // With no primary index manager this starts as true, although a search will then only log
        // a warning and return an empty list.
        CanSearch = _primaryIndexManager?.BackgroundProcessing != true;
    }

    /// <summary>
    /// Get any ids in the database that have been updated since the given date
    /// </summary>
    /// <param name="dateToCheck">Date to check against</param>
    /// <param name="provider">The provider to check for</param>
    /// <returns><see cref="List{T}"/></returns>
    public async Task<List<int>> GetIdsUpdatedAfterAsync(DateTime dateToCheck, DataProviders provider)
    {
        var resultList = new List<int>();
        try
        {
            // Failures are logged and swallowed, so callers get an empty list both when nothing
            // changed and when the repository call failed.
            resultList = await GetRepository(provider).GetIdsUpdatedAfterAsync(dateToCheck).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "An error occurred while retrieving Ids for {Provider} that were updated after {DateToCheck}",
                provider, dateToCheck);
        }
        return resultList;
    }
    
    /// <inheritdoc />
    public override async Task<bool> SaveReadmodelAsync(IEntity entry)
    {
        // Type check happens before the base save, so a wrong entry type throws without writing
        // anything.
        if (entry is not T providerEntity)
        {
            throw new InvalidOperationException("Entry is not a IProviderEntity and cannot be processed");
        }

        var result = await base.SaveReadmodelAsync(entry).ConfigureAwait(false);
        // Only a successful save is indexed; a failed write leaves the index untouched.
        if (!result)
        {
            return result;
        }

        var indexManager = _indexManagers.Find(x => x.Provider == providerEntity.Provider);
        if (indexManager == null)
        {
            if (!_missingIndexLogged.Contains(providerEntity.Provider))
            {
                Logger.Warning("Cannot add entry {EntryId} for {Provider} for {DataType} as there is no IndexManager available",
                    entry.Id, providerEntity.Provider, _dataType);
                _missingIndexLogged.Add(providerEntity.Provider);
            }
            return result;
        }
        indexManager.AddToIndex(entry.Id);
        return result;
    }
    
    /// <summary>
    /// Batch write <see cref="IEntity"/> items.
    ///
    /// Note: the entries must extend <see cref="IProviderEntity"/>
    /// </summary>
    /// <remarks>
    /// When updating cache entries between pages keep in mind that the
    /// read model should be an extension of the cacheEntry model, this
    /// prevents re-writing a cacheEntry wrapper.
    /// </remarks>
    /// <param name="entries">Entries to save to the database</param>
    /// <returns><see cref="Task{T}"/> with a <see cref="Dictionary{TKey,TValue}"/> containing the entryId and the result</returns>
    // ReSharper disable once ReplaceAsyncWithTaskReturn
    public override async Task<Dictionary<int, bool>> SaveReadmodelsAsync(List<IEntity> entries)
    {
        // Every entry must be a T; one entry of another type makes the whole batch throw before
        // the base save runs.
        var nonNullEntries = entries.Select(x => x as T).Where(x => x != null).Select(x => x!).ToList();
        if (nonNullEntries.Count < entries.Count)
        {
            throw new InvalidOperationException("Some entries are not IProviderEntity entries and cannot be processed");
        }
        var results = await base.SaveReadmodelsAsync(entries).ConfigureAwait(false);
        // Empty input returns the base results directly, which also keeps the first-entry lookup
        // below from failing.
        if (nonNullEntries.Count == 0)
        {
            return results;
        }
        
        // The index is chosen from the first entry's provider only, so a batch is expected to hold
        // entries of a single provider.
        var indexManager = _indexManagers.Find(x => x.Provider == nonNullEntries[0].Provider);
        if (indexManager == null)
        {
            if (!_missingIndexLogged.Contains(nonNullEntries[0].Provider))
            {
                Logger.Warning("Cannot add entries for {Provider} for {DataType} as there is no IndexManager available",
                    nonNullEntries[0].Provider, _dataType);
                _missingIndexLogged.Add(nonNullEntries[0].Provider);
            }
            return results;
        }
        // Only ids whose save reported true are sent to the index.
        await indexManager.BatchAddToIndexAsync(results.Where(x => x.Value).Select(x => x.Key).ToList()).ConfigureAwait(false);

        return results;
    }
    
    /// <summary>
    /// Based upon the searchText do a search first on the text and match on titles, and then do a search on the keywords
    /// </summary>
    /// <param name="searchText">Text to search on</param>
    /// <returns><see cref="Task{T}"/> with the entries that have been found</returns>
    public async Task<List<TX>> SearchForEntriesAsync(string searchText)
    {
        try
        {
            // Searching is blocked for the duration of the call, and the finally block sets it
            // back to true on every path, including the early returns and exceptions.
            CanSearch = false;
            if (_primaryIndexManager == null)
            {
                Logger.Warning("No IndexManager exists for {Provider} with {RequestType}", ProviderManager.DisplayProvider, _dataType);
                return new List<TX>();
            }
            var results = await _primaryIndexManager.SearchForItemsByTitleAsync(searchText).ConfigureAwait(false);
            if (results.Count == 0)
            {
                return new List<TX>();
            }
            return await RetrieveEntryItemsAsync(results).ConfigureAwait(false);
        }
        finally
        {
            // This sets true even if background processing started during the search, until the
            // next state change event corrects it.
            CanSearch = true;
        }
    }

    [SuppressMessage("ReSharper", "AsyncVoidMethod")]
    private void PrimaryIndexManagerOnBackgroundProcessingStateChanged(object? sender, bool e)
    {
        // Searching is disabled while the primary index is processing in the background and
        // re-enabled when it stops.
        CanSearch = !e;
    }
}
