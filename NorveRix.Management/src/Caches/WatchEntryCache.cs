using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Caching;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.ContextMenu;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.User.WatchHistory;
using NorveRix.Repository.Interfaces;
using NorveRix.Settings.Interfaces.Performance;
using JetBrains.Annotations;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Caching;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Management.Caches;

[AutomaticContainerRegistration(typeof(IWatchEntryCache), ServiceReuse.Singleton)]
public sealed class WatchEntryCache : ReferenceCountingCacheBase<WatchEntryDisplayModel>, IWatchEntryCache
{
    #region Fields

    //Dependencies
    private readonly IAnimeMappingCache _animeMappingCache;
    private readonly ILogger _logger;
    private readonly IMappingAssistant _mappingAssistant;
    private readonly IRepositoryManager _repositoryManager;
    private IWatchManager? _watchManager;

    #endregion

    #region Constructors

    public WatchEntryCache([NotNull] IRepositoryManager repositoryManager,
        [NotNull] IPerformanceManager performanceManager, [NotNull] ILogger logger,
        [NotNull] IMappingAssistant mappingAssistant, [NotNull] IAnimeMappingCache animeMappingCache) : base(performanceManager.CacheEvictionDuration)
    {
        _repositoryManager = repositoryManager;
        _mappingAssistant = mappingAssistant;
        _animeMappingCache = animeMappingCache;

        _logger = logger.ForContext<WatchEntryCache>();
    }

    #endregion

    #region IWatchEntryCache Members

    /// <inheritdoc />
    public async Task<bool> DeleteWatchEntryAsync(int historyId)
    {
        return await _repositoryManager.RetrieveWatchEntryRepository().DeleteAsync(historyId).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<List<UserWatchEntryModel>> GetAllEntriesAsync()
    {
        var repo = _repositoryManager.RetrieveWatchEntryRepository();

        var ids = await repo.GetAllIdsAsync().ConfigureAwait(false);

        return (await repo.GetBatchAsync(ids).ConfigureAwait(false)).ToList();
    }

    /// <inheritdoc />
    public async Task<DateTime?> GetOldestWatchEntryDateAsync()
    {
        return await _repositoryManager.RetrieveWatchEntryRepository().GetOldestWatchEntryDateAsync()
            .ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<List<WatchEntryDisplayModel>> GetWatchEntriesForCurrentWeekAsync()
    {
        var now = DateTime.Now;
        return await GetWatchEntriesForWeekAsync(now).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<List<WatchEntryDisplayModel>> GetWeekOfWatchEntriesForDateAsync(DateTime date)
    {
        return await GetWatchEntriesForWeekAsync(date).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public void InjectEntries(IWatchManager watchManager)
    {
        _watchManager = watchManager;
    }

    /// <inheritdoc />
    public async Task MarkWatchEntryAsPushedToAnidbAsync(int historyId)
    {
        //Retrieve the repository that manages the watch entries from the database
        var repo = _repositoryManager.RetrieveWatchEntryRepository();

        //Retrieve the entry that needs to be updated
        var entryToUpdate = await repo.GetByIdAsync(historyId).ConfigureAwait(false);

        //Do we have the entry?
        if (entryToUpdate == null)
        {
            _logger.Error("Could not find watch entry for {HistoryId}", historyId);

            return;
        }

        //Set the same to true in the database
        entryToUpdate.SynchronizedWithAniDb = true;

        //Force the lastupdate value (the watchentry auto updates, but if the cache is cold it might not contain it)
        entryToUpdate.LastUpdate = DateTime.Now;

        //Update the same in the database
        await repo.AddOrUpdateAsync(entryToUpdate).ConfigureAwait(false);

        //Retrieve the cache entry that belongs to the history ID
        if (await EntryCache.ContainsKeyAsync(historyId.ToString()).ConfigureAwait(false))
        {
            var entry = await RetrieveEntryItemAsync(historyId).ConfigureAwait(false);

            //Update the watchentry in the cache
            if (entry?.WatchEntry != null)
            {
                entry.WatchEntry.SynchronizedWithAniDb = true;
                entry.WatchEntry.LastUpdate = entryToUpdate.LastUpdate;
                entry.SynchronizedToAnidb = true;
            }

            //If we do: set it to expire in the cache
            EntryNoLongerUsed(historyId);
        }
    }

    /// <summary>Saves an individual read model to the repository.</summary>
    /// <param name="entry"> The entry.</param>
    /// <returns>Returns true if successful. False, otherwise.</returns>
    public override async Task<bool> SaveReadmodelAsync(IEntity entry)
    {
        //Extract UserWatchEntryModel from the provided entry
        UserWatchEntryModel? entryToSave = entry switch
        {
            UserWatchEntryModel userWatchEntry => userWatchEntry,
            WatchEntryDisplayModel watchEntryDisplay => watchEntryDisplay.WatchEntry,
            _ => null
        };

        //Did we get an entry?
        if (entryToSave == null)
        {
            throw new InvalidOperationException("Provided entry is not of type UserWatchEntryModel. Cannot process");
        }

        //Perform the saving operation
        return await _repositoryManager.RetrieveWatchEntryRepository().AddOrUpdateAsync(entryToSave).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public override async Task<Dictionary<int, bool>> SaveReadmodelsAsync(List<IEntity> entries)
    {
        //Convert all display models to user watch entries
        var userEntries = entries.Select(x =>
        {
            UserWatchEntryModel? entry = x switch
            {
                UserWatchEntryModel userWatchEntry => userWatchEntry,
                WatchEntryDisplayModel watchEntryDisplay => watchEntryDisplay.WatchEntry,
                _ => null
            };

            return entry;
        }).ToList();

        //Check for any non-null entries
        var nonNullEntries = userEntries.Where(x => x != null).Select(x => x!).ToList();

        //Do we have any entries that are not of the right type?
        if (nonNullEntries.Count < entries.Count)
        {
            throw new InvalidOperationException("Some entries are notUserWatchEntryModel entries and cannot be processed");
        }

        //Perform the save
        var saveResult = await _repositoryManager.RetrieveWatchEntryRepository().BatchAddOrUpdateAsync(nonNullEntries)
                                                 .ConfigureAwait(false);

        var result = saveResult;

        //Finally, prepare the outcome
        return nonNullEntries.Select(x => new KeyValuePair<int, bool>(x.Id, result)).ToDictionary(x => x.Key, z => z.Value);
    }

    #endregion

    #region Others

    /// <inheritdoc />
    protected override void CacheItemRemoved(CacheEntryRemovedArguments removedEntryDetails)
    {
    }

    private async Task<List<WatchEntryDisplayModel>> GetWatchEntriesForWeekAsync(DateTime date)
    {
        //Calculate the start and end of a week
        var startOfWeek = date.GetStartOfWeek();
        var endOfWeek = date.GetEndOfWeek();

        //Retrieve the list of history IDs
        var watchIds = await _repositoryManager.RetrieveWatchEntryRepository().GetWatchIdsForADateRangeAsync(startOfWeek, endOfWeek).ConfigureAwait(false);

        //Do we have anything to process?
        if (watchIds.Count == 0)
        {
            return [];
        }

        //Retrieve the details for these history IDs
        return await RetrieveEntryItemsAsync(watchIds).ConfigureAwait(false);
    }

    /// <inheritdoc />
    /// <summary>Defines the process that must be followed when retrieving multiple entries from a repository.</summary>
    /// <param name="keys">The keys.</param>
    /// <returns>Returns a dictionary containing the key and entry.</returns>
    protected override async Task<Dictionary<string, WatchEntryDisplayModel>> RetrieveEntriesFromRepositoryAsync(List<string> keys)
    {
        //Create a list of History Ids to retrieve.
        List<int> historyIds = keys.OrderBy(x => x).Select(int.Parse).ToList();

        _logger.Verbose("Retrieving entries from the database for {KeyCount} keys.", historyIds.Count);

        //Retrieve the entries from the repository
        var entriesFromRepo = await _repositoryManager.RetrieveWatchEntryRepository().GetBatchAsync(historyIds).ConfigureAwait(false);

        //Convert it to a list
        var entryList = entriesFromRepo.ToList();

        //Retrieve the list of mappings that are attached to the entries
        var anidbIds = entryList.Select(x => x.AnidbId).Distinct().ToList();
        var mappingsByAnidbId = await _animeMappingCache.GetMappingsForMultipleAnimeAsync(anidbIds, DataProviders.Anidb)
            .ConfigureAwait(false);

        //Iterate through the entries and add their display models in a dictionary
        Dictionary<string, WatchEntryDisplayModel> newPoolItems = new Dictionary<string, WatchEntryDisplayModel>();

        foreach (var entry in entryList)
        {
            var episodeType = AnidbEpisodeType.AniDbApiEpisodeTypeToMimetoAnidbType[entry.AnidbEpisodeType];

            var mappings = mappingsByAnidbId.FirstOrDefault(x => x.Key == entry.AnidbId).Value ?? [];

            var mapping = mappings.Find(x =>
                x.DomainAnimeMapping.AnidbEpisodeType == episodeType &&
                x.DomainAnimeMapping.EpisodeMappings.Exists(z => z.AniDbEpisode == entry.Episode)) ?? mappings.Find(
                x => x.DomainAnimeMapping.AnidbEpisodeType == episodeType &&
                     x.DomainAnimeMapping.AnidbEpisodes.EndsWith('&'));

            //Did we receive a mapping?
            if (mapping == null)
            {
                newPoolItems.Add(entry.Id.ToString(), new WatchEntryDisplayModel(entry,
                                   new WatchHistoryContextMenu(_watchManager, entry.Id,
                                                               entry.SynchronizedWithAniDb), string.Empty,
                                   entry.Episode)
                    { MappingNotFound = true });
            }
            else
            {
                var newEpisode = mapping.DomainAnimeMapping.EpisodeMappings.Find(x => x.AniDbEpisode == entry.Episode)
                                       ?.ProviderEpisode ??
                                 entry.Episode;
                newPoolItems.Add(entry.Id.ToString(), new WatchEntryDisplayModel(entry,
                                   new WatchHistoryContextMenu(_watchManager, entry.Id,
                                                               entry.SynchronizedWithAniDb),
                                   mapping.DomainAnimeMapping.ProviderTitle, newEpisode));
            }
        }

        return newPoolItems;
    }

    /// <inheritdoc />
    /// <summary>The process that must be followed when retrieving an individual entry.</summary>
    /// <param name="key"> The entry to search for.</param>
    /// <returns>The resulting entity if found. Null otherwise.</returns>
    protected override async Task<WatchEntryDisplayModel?> RetrieveEntryFromRepositoryAsync(string key)
    {
        var historyId = int.Parse(key);

        var entry = await _repositoryManager.RetrieveWatchEntryRepository().GetByIdAsync(historyId).ConfigureAwait(false);

        if (entry == null)
        {
            return null;
        }

        var episodeType = AnidbEpisodeType.AniDbApiEpisodeTypeToMimetoAnidbType[entry.AnidbEpisodeType];

        var providerMapping = await _mappingAssistant.RetrieveProviderMappingAsync(entry.AnidbId, entry.Episode, episodeType)
            .ConfigureAwait(false);

        if (providerMapping != null)
        {
            var newEpisode = providerMapping.Value.Item2.EpisodeMappings.Find(x => x.AniDbEpisode == entry.Episode)
                                            ?.ProviderEpisode ??
                             entry.Episode;

            //Create the watch entry display model.
            return new WatchEntryDisplayModel(entry,
                                              new WatchHistoryContextMenu(_watchManager, entry.Id, entry.SynchronizedWithAniDb),
                                              providerMapping.Value.Item2.ProviderTitle, newEpisode)
                { };
        }

        //Create the watch entry display model.
        return new WatchEntryDisplayModel(entry,
                                          new WatchHistoryContextMenu(_watchManager, entry.Id, entry.SynchronizedWithAniDb),
                                          string.Empty, entry.Episode)
            {
                MappingNotFound = true
            };
    }

    #endregion

    #region ICacheInformation Members

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <inheritdoc />
    public string CacheDescription =>
        "The watch entry cache manages caching for watch entries.";

    /// <inheritdoc />
    public string CacheHitRate
    {
        get => $"{EntryCache.CacheHits} hits of {EntryCache.CacheRequests} requests ({(EntryCache.CacheRequests == 0 ? "0" : EntryCache.CacheHits * 100 / EntryCache.CacheRequests)}%)";
    }

    /// <inheritdoc />
    public string CacheName =>
        "Watch Entry";

    [GeneratedCode("PropertyChanged.Fody", "4.1.0.0")]
    [DebuggerNonUserCode]
    private void RaisePropertyChanged(string propertyName)
    {
        var handler = PropertyChanged;
        if (handler != null)
        {
            handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    private void OnPropertyChanged(string propertyName) => PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName);

    #endregion
}
