using System.ComponentModel;
using System.Globalization;
using System.Runtime.Caching;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Models.User.WatchHistory;
using NorveRix.Repository.Interfaces;
using NorveRix.Settings.Interfaces.Performance;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Caching;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Management.Caches;

/// <summary>
///     The watch history cache is a low level cache that provides the weekly watch history, keyed by the id of the
///     stored week, and the full watch history. This type is configured as a singleton.
/// </summary>
[AutomaticContainerRegistration(typeof(IWatchHistoryCache), ServiceReuse.Singleton)]
public sealed class WatchHistoryCache : ReferenceCountingCacheBase<UserWeeklyWatchHistoryModel>, IWatchHistoryCache,
    ICacheInformation
{
    private readonly SemaphoreSlim _fullHistoryLock = new(1);
    private readonly ILogger _logger;
    private readonly IRepositoryManager _repositoryManager;
    private UserFullHistoryModel? _fullHistory;

    /// <inheritdoc />
    public WatchHistoryCache(IRepositoryManager repositoryManager, IPerformanceManager performanceManager,
        ILogger logger)
        : base(performanceManager.CacheEvictionDuration)
    {
        _repositoryManager = repositoryManager;
        _logger = logger.ForContext<WatchHistoryCache>();
    }

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <inheritdoc />
    public string CacheDescription =>
        "The watch history cache is a low level cache that NORVERIX uses to manage the weekly and full watch history.";

    /// <inheritdoc />
    public string CacheHitRate =>
        $"{EntryCache.CacheHits} hits of {EntryCache.CacheRequests} requests ({(EntryCache.CacheRequests == 0 ? "0" : EntryCache.CacheHits * 100 / EntryCache.CacheRequests)}%)";

    /// <inheritdoc />
    public string CacheName => "Watch History";

    /// <inheritdoc />
    public async Task<UserFullHistoryModel> GetFullHistoryAsync()
    {
        await _fullHistoryLock.WaitAsync().ConfigureAwait(false);
        try
        {
            // The full history is one record: it is read once and the same instance is handed out after that.
            if (_fullHistory is null)
            {
                var repository = _repositoryManager.RetrieveWatchHistoryRepository();
                var id = await repository.GetFirstFullHistoryIdAsync().ConfigureAwait(false);

                // Without a stored record a new model is handed out; saving it stores it.
                _fullHistory = id is null
                    ? new UserFullHistoryModel()
                    : await repository.GetFullModelAsync(id.Value).ConfigureAwait(false) ?? new UserFullHistoryModel();
            }

            return _fullHistory;
        }
        finally
        {
            _fullHistoryLock.Release();
        }
    }

    /// <inheritdoc />
    public async Task<UserWeeklyWatchHistoryModel> GetWatchHistoryForWeekAsync(int year, int week)
    {
        var id = await _repositoryManager.RetrieveWatchHistoryRepository().GetIdForWeekAsync(year, week)
                                         .ConfigureAwait(false);

        if (id is not null && await RetrieveEntryItemAsync(id.Value).ConfigureAwait(false) is { } weeklyHistory)
        {
            return weeklyHistory;
        }

        // A week without a stored record starts empty; saving it stores it and gives it its id.
        _logger.Verbose("No watch history stored for week {Week} of {Year}", week, year);
        return new UserWeeklyWatchHistoryModel { Year = year, Week = week };
    }

    /// <inheritdoc />
    public async Task<bool> SaveFullHistoryAsync(UserFullHistoryModel model)
    {
        var result = await _repositoryManager.RetrieveWatchHistoryRepository().AddOrUpdateFullModelAsync(model)
                                             .ConfigureAwait(false);

        // The saved model is the one handed out from now on.
        _fullHistory = model;

        return result;
    }

    /// <inheritdoc />
    public override async Task<bool> SaveReadmodelAsync(IEntity entry)
    {
        if (entry is not UserWeeklyWatchHistoryModel weeklyHistory)
        {
            throw new InvalidOperationException(
                "Provided entry is not a UserWeeklyWatchHistoryModel. Cannot process");
        }

        return await _repositoryManager.RetrieveWatchHistoryRepository().AddOrUpdateAsync(weeklyHistory)
                                       .ConfigureAwait(false);
    }

    /// <inheritdoc />
    public override async Task<Dictionary<int, bool>> SaveReadmodelsAsync(List<IEntity> entries)
    {
        var weeklyHistories = entries.OfType<UserWeeklyWatchHistoryModel>().ToList();

        if (weeklyHistories.Count < entries.Count)
        {
            throw new InvalidOperationException(
                "Some entries are not UserWeeklyWatchHistoryModel entries and cannot be processed");
        }

        var result = await _repositoryManager.RetrieveWatchHistoryRepository().BatchAddOrUpdateAsync(weeklyHistories)
                                             .ConfigureAwait(false);

        // One batch call gives one result for every entry; weeks stored for the first time all carry id 0 here.
        return weeklyHistories.GroupBy(x => x.Id).ToDictionary(x => x.Key, _ => result);
    }

    /// <inheritdoc />
    protected override void CacheItemRemoved(CacheEntryRemovedArguments removedEntryDetails) { }

    /// <inheritdoc />
    protected override async Task<Dictionary<string, UserWeeklyWatchHistoryModel>?> RetrieveEntriesFromRepositoryAsync(
        List<string> keys)
    {
        var ids = keys.Select(int.Parse).ToList();

        _logger.Verbose("Retrieving entries from the database for {KeyCount} keys.", ids.Count);

        var weeklyHistories = await _repositoryManager.RetrieveWatchHistoryRepository().GetBatchAsync(ids)
                                                      .ConfigureAwait(false);

        return weeklyHistories.ToDictionary(x => x.Id.ToString(CultureInfo.InvariantCulture), x => x);
    }

    /// <inheritdoc />
    protected override async Task<UserWeeklyWatchHistoryModel?> RetrieveEntryFromRepositoryAsync(string key) =>
        await _repositoryManager.RetrieveWatchHistoryRepository().GetByIdAsync(int.Parse(key)).ConfigureAwait(false);
}
