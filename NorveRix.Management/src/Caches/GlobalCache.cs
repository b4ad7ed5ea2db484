/*
 * Sits above separate anime, character, seiyuu, mapping, file, user-data and watch-session caches,
 * and keeps its own reference-counted cache of anime display models keyed by the anime id as a
 * string. When a requested anime is not cached, the base class calls the repository hooks here,
 * which load the model from the anime cache, then attach mappings, a file-collection placeholder
 * and user data, and start image loading on a background task. Anime saves go to the anime cache
 * first and are then applied to user data under a single lock, while file adds and removals change
 * user data under a lock keyed by anime id. Eviction events from the lower caches release related
 * entries elsewhere and drop the cached image.
 */
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Caching;
using System.Runtime.CompilerServices;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Anidb;
using NorveRix.Models.Anime;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.Cache;
using NorveRix.Models.Character;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.FileProcessing.Payloads.Components;
using NorveRix.Models.Files;
using NorveRix.Models.Images;
using NorveRix.Models.Interfaces;
using NorveRix.Models.Season;
using NorveRix.Models.Seiyuu;
using NorveRix.Models.Shared;
using NorveRix.Models.User;
using NorveRix.Settings.Interfaces.Performance;
using NorveRix.Settings.Interfaces.Provider;
using VaraniumSharp.Attributes;
using VaraniumSharp.Caching;
using VaraniumSharp.Concurrency;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.Caching;
using AnimeDisplayModel = NorveRix.Models.DisplayModels.AnimeDisplayModel;

namespace NorveRix.Management.Caches;

/// <summary>
///     The GlobalCache handles entry updating and cache synchonization
/// </summary>
[AutomaticContainerRegistration(typeof(IGlobalCache), ServiceReuse.Singleton)]
public sealed class GlobalCache : ReferenceCountingCacheBase<AnimeDisplayModel>, IGlobalCache
{
    /// <summary>
    /// Single-slot semaphore taken only by UpdateUserDataAsync, so user-data updates that follow
    /// anime saves run one batch at a time.
    /// </summary>
    private readonly SemaphoreSlim _retrievalLock = new(1);
    private readonly IAnimeCache _animeCache;
    private readonly IAnimeMappingCache _animeMappingCache;
    private readonly ICharacterCache _characterCache;
    private readonly IFileCache _fileCache;
    private readonly IImageManager _imageManager;
    private readonly IProviderManager _providerManager;
    private readonly ISeiyuuCache _seiyuuCache;
    private readonly IUserDataCache _userDataCache;
    private readonly IWatchSessionCache _watchSessionCache;
    /// <summary>
    /// Acquired with the anime's provider id as the key by AddFileToUserDataAsync and
    /// RemoveFileFromUserDataAsync, which hold it across their whole read, modify and save of that
    /// anime's UserData.
    /// </summary>
    private readonly SemaphoreSlimHelper<int> _userDataLock = new();
    /// <summary>
    /// Backing field for CanSearch; written only through the property setter so change notification
    /// stays consistent.
    /// </summary>
    private bool _canSearch;

    /// <summary>
    /// The base cache lifetime is the configured eviction duration minus two minutes, so a
    /// configured 30 minutes gives this cache 28 minutes.
    /// </summary>
    public GlobalCache(IPerformanceManager performanceManager, IAnimeCache animeCache, IImageManager imageManager,
        IProviderManager providerManager, ICharacterCache characterCache, ISeiyuuCache seiyuuCache,
        IAnimeMappingCache animeMappingCache, IFileCache fileCache, IUserDataCache userDataCache,
        IWatchSessionCache watchSessionCache)
        : base(performanceManager.CacheEvictionDuration.Subtract(TimeSpan.FromMinutes(2)))
    {
        _animeCache = animeCache;
        _imageManager = imageManager;
        _providerManager = providerManager;
        _characterCache = characterCache;
        _seiyuuCache = seiyuuCache;
        _animeMappingCache = animeMappingCache;
        _fileCache = fileCache;
        _userDataCache = userDataCache;
        _watchSessionCache = watchSessionCache;

        // Eviction events from the anime, character and seiyuu caches all go to one handler, which
        // tells them apart by the DataType in the EvictionDetails.
        _animeCache.CanSearchChanged += AnimeCacheOnCanSearchChanged;
        _animeCache.EntryEvictedFromCache += EntryEvictedFromCache;
        _characterCache.EntryEvictedFromCache += EntryEvictedFromCache;
        _seiyuuCache.EntryEvictedFromCache += EntryEvictedFromCache;
        // Single user-data updates from the user-data cache are re-raised with that cache's
        // sender, not with this instance.
        _userDataCache.UserDataUpdated += (sender, data) => { UserDataUpdated?.Invoke(sender, data); };
        // Copies the anime cache's current state through the setter, so PropertyChanged fires only
        // if it differs from the default false.
        CanSearch = _animeCache.CanSearch;
    }

    public event EventHandler<bool>? CanAnimeSearchChanged;
    public event PropertyChangedEventHandler? PropertyChanged;
    public event EventHandler<List<UserData>>? UserDataBatchUpdated;
    public event EventHandler<UserData>? UserDataUpdated;

    public string CacheDescription => "The Global cache is the high level cache NORVERIX uses to manage anime, characters, seiyuu and files for display.";

    /// <summary>
    /// Integer division truncates the percentage: 2 hits of 3 requests shows 66%. With zero
    /// requests the text shows 0% instead of dividing by zero.
    /// </summary>
    public string CacheHitRate => $"{EntryCache.CacheHits} hits of {EntryCache.CacheRequests} requests ({(EntryCache.CacheRequests == 0 ? "0" : (EntryCache.CacheHits * 100 / EntryCache.CacheRequests).ToString())}%)";

    public string CacheName => "Global";

    public bool CanSearch
    {
        get => _canSearch;
        private set
        {
            // Setting the same value is ignored, so PropertyChanged is raised only on an actual
            // change.
            if (_canSearch == value)
            {
                return;
            }

            _canSearch = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// User data is updated only when the file cache reports success; the file cache's result is
    /// returned as is in both cases.
    /// </summary>
    public async Task<(bool Success, string Message)> AddFileToCollectionAsync(
        IFileAddPayload payload, AnidbImportFileDetails? anidbDetails, TargetDetails targetDetails,
        int providerId)
    {
        var result =
            await _fileCache.AddFileToCollectionAsync(payload, anidbDetails, targetDetails, providerId)
                .ConfigureAwait(false);

        // A failed add leaves user data untouched, so the collection and user data stay in step.
        if (result.Success)
        {
            await AddFileToUserDataAsync(payload, targetDetails).ConfigureAwait(false);
        }

        return result;
    }

    public void CharacterNoLongerInUse(int characterId)
    {
        _characterCache.EntryNoLongerUsed(characterId);
    }

    /// <summary>
    /// Hides the base method rather than overriding it, so only calls made through this type or its
    /// interface also release the anime cache entry; a call through a base-class reference reaches
    /// only the base.
    /// </summary>
    public new void EntryNoLongerUsed(int entityId)
    {
        _animeCache.EntryNoLongerUsed(entityId);
        base.EntryNoLongerUsed(entityId);
    }

    public async Task<IEnumerable<int>> GetAllAnimeIdsAsync()
    {
        return await _animeCache.GetAllAnimeIdsAsync().ConfigureAwait(false);
    }

    public async Task<List<AnimeDisplayModel>> GetAnimeEntriesWithoutMappingsAsync()
    {
        var ids = await _animeCache.GetAnimeIdsWithoutMappingsAsync().ConfigureAwait(false);
        // Ids go through this cache's RetrieveEntryItemsAsync, so misses are loaded with mappings,
        // file placeholder and user data by the repository hooks below.
        return await RetrieveEntryItemsAsync(ids).ConfigureAwait(false);
    }

    public async Task<CharacterDisplayModel?> GetCharacterByIdAsync(int characterId)
    {
        return await _characterCache.RetrieveEntryItemAsync(characterId).ConfigureAwait(false);
    }

    public async Task<List<CharacterDisplayModel>> GetCharactersForSeiyuuAsync(int seiyuuId)
    {
        var ids = await _seiyuuCache.GetCharacterIdsForSeiyuuAsync(seiyuuId).ConfigureAwait(false);
        var characters = await _characterCache.RetrieveEntryItemsAsync(ids).ConfigureAwait(false);
        // Image loading runs on a background task, so the characters are returned before their
        // images arrive.
        RequestImagesForCharacters(characters);
        return characters;
    }

    public async Task<List<string>> GetFoldersForAnidbIdAsync(int anidbId)
    {
        return await _fileCache.GetFoldersForAnidbIdAsync(anidbId).ConfigureAwait(false);
    }

    /// <summary>
    /// Dispatches on dataType to the matching cache; any data type other than Anime, Character or
    /// Seiyuu throws NotImplementedException.
    /// </summary>
    public async Task<List<int>> GetImageIdsUpdatedAfterDateAsync(DateTime lastUpdate,
        DataProviders provider, DataTypes dataType)
    {
        if (dataType == DataTypes.Anime)
        {
            return await _animeCache.GetImageIdsUpdatedAfterDateAsync(lastUpdate, provider).ConfigureAwait(false);
        }

        if (dataType == DataTypes.Character)
        {
            return await _characterCache.GetImageIdsUpdatedAfterDateAsync(lastUpdate, provider)
                .ConfigureAwait(false);
        }

        if (dataType == DataTypes.Seiyuu)
        {
            return await _seiyuuCache.GetImageIdsUpdatedAfterDateAsync(lastUpdate, provider).ConfigureAwait(false);
        }

        throw new NotImplementedException($"Retrieving image Ids for {dataType} is not currently implemented.");
    }

    public async Task<DateTime> GetLastUpdateForShowAsync(int animeId, DataProviders provider)
    {
        return await _animeCache.GetLastUpdateForShowAsync(animeId, provider).ConfigureAwait(false);
    }

    public async Task<List<int>> GetMappingsThatHaveNotBeenSynchronizedAsync(DataProviders provider)
    {
        return await _animeMappingCache.GetMappingsThatHaveNotBeenSynchronizedAsync(provider).ConfigureAwait(false);
    }

    public async Task<List<int>> GetProviderIdsForMappingsUpdatedAfterLastUpdateAsync(DateTime lastUpdate,
        DataProviders provider)
    {
        return await _animeMappingCache.GetProviderIdsUpdatedAfterLastUpdateAsync(lastUpdate, provider)
            .ConfigureAwait(false);
    }

    public async Task<ICollection<SeasonDetails>> GetSeasonsAsync()
    {
        return await _animeCache.GetSeasonsAsync().ConfigureAwait(false);
    }

    public async Task<SeiyuuDisplayModel?> GetSeiyuuByIdAsync(int seiyuuId)
    {
        var seiyuu = await _seiyuuCache.RetrieveEntryItemAsync(seiyuuId).ConfigureAwait(false);
        if (seiyuu is not null)
        {
            // Wraps the single seiyuu in a one-element list so the shared list-based image request
            // can be used; a null result requests nothing.
            RequestImagesForSeiyuu([seiyuu]);
        }

        return seiyuu;
    }

    public async Task<List<SeiyuuDisplayModel>> GetSeiyuuForAnimeAsync(int animeId)
    {
        var seiyuu = await _seiyuuCache.GetSeiyuuForAnimeAsync(animeId).ConfigureAwait(false);
        RequestImagesForSeiyuu(seiyuu);
        return seiyuu;
    }

    public async Task LoadCharactersForAnimeAsync(AnimeDisplayModel anime)
    {
        // Characters already loaded on the model are not fetched again, and no further image
        // request is made for them.
        if (anime.CharactersLoaded)
        {
            return;
        }

        var characters = await _characterCache.GetCharactersForAnimeAsync(anime.Id).ConfigureAwait(false);

        anime.SetCharacters(characters);

        RequestImagesForCharacters(characters);
    }

    public async Task LoadFilesForAnimeAsync(AnimeDisplayModel anime)
    {
        // Only a placeholder file collection is populated; a null collection or one already filled
        // returns without calling the file cache.
        if (anime.FileCollection is null || !anime.FileCollection.IsPlaceholder)
        {
            return;
        }

        await _fileCache.PopulatePlaceholderAsync(anime.FileCollection).ConfigureAwait(false);
    }

    public async Task LoadSeiyuuForCharacterAsync(CharacterDisplayModel character)
    {
        if (character.SeiyuuLoaded)
        {
            return;
        }

        var seiyuu = await _seiyuuCache.GetSeiyuuForCharacterAsync(character.Id).ConfigureAwait(false);

        character.SetSeiyuu(seiyuu);

        RequestImagesForSeiyuu(seiyuu);
    }

    public async Task MarkMappingBatchAsSynchronizedAsync(List<int> entryIds, DataProviders provider)
    {
        await _animeMappingCache.MarkMappingEntriesAsSynchronizedAsync(entryIds, provider).ConfigureAwait(false);
    }

    public async Task RemoveAllMappingsForIdAsync(int providerId, DataProviders provider)
    {
        await _animeMappingCache.RemoveAllMappingsForIdAsync(providerId, provider).ConfigureAwait(false);
    }

    public async Task<bool> RemoveFileFromCollectionAsync(IFileDeletedPayload payload,
        Func<DomainKnownFileModel, Task<int>> providerIdLookup)
    {
        var result = await _fileCache.RemoveFileFromCollectionAsync(payload, providerIdLookup).ConfigureAwait(false);

        // A removal whose anime provider id could not be resolved skips the user-data update, and
        // only the Success flag is returned to the caller.
        if (result.Success && result.ProviderId is not null)
        {
            await RemoveFileFromUserDataAsync(result.ProviderId.Value, result.EpisodeNumber, result.RootId)
                .ConfigureAwait(false);
        }

        return result.Success;
    }

    public async Task<List<AnimeDisplayModel>> RetrieveAnimeByWatchStateAsync(WatchStatus status)
    {
        var animeIds = await _userDataCache.GetAnimeIdsForWatchStatusAsync(status).ConfigureAwait(false);

        // An empty id list returns a new empty list without touching this cache.
        if (animeIds.Count == 0)
        {
            return [];
        }

        return await RetrieveEntryItemsAsync(animeIds).ConfigureAwait(false);
    }

    public async Task<List<AnimeDisplayModel>> RetrieveAnimeForSeasonAsync(string season)
    {
        var idsCollection = await _animeCache.RetrieveAnimeIdsForSeasonAsync(season).ConfigureAwait(false);

        if (idsCollection.Count == 0)
        {
            return [];
        }

        var ids = idsCollection.ToList();

        return await RetrieveEntryItemsAsync(ids).ConfigureAwait(false);
    }

    /// <summary>
    /// The file cache returns groups keyed by AniDB id whose elements carry duplicated episode
    /// numbers. For each episode the first mapping covering that AniDB episode contributes its
    /// provider id. Example: AniDB 100 duplicates episodes 3 and 5; if provider anime 7 maps
    /// episode 3 and 8 maps episode 5, the result holds anime 7 and 8.
    /// </summary>
    public async Task<List<AnimeDisplayModel>> RetrieveAnimeWithNonExactDuplicateFilesAsync()
    {
        var anidbIdsWithDuplicates = await _fileCache.RetrieveAnidbAnimeWithMultiplePrimaryFilesAsync()
            .ConfigureAwait(false);

        var anidbIds = anidbIdsWithDuplicates.Select(x => x.Key).ToList();

        //For every anidbIds, find an NORVERIX Anime that has exactly one of each episode that was duplicated

        var mappedModels = await _animeMappingCache.GetMappingsForMultipleAnidbIdsAsync(anidbIds).ConfigureAwait(false);

        var filteredProviderIds = new List<int>();

        foreach (var group in anidbIdsWithDuplicates)
        {
            // AniDB ids with no known mapping are skipped, and episodes no mapping covers add
            // nothing.
            if (!mappedModels.TryGetValue(group.Key, out var mappedModel))
            {
                continue;
            }

            foreach (var episode in group.ToList())
            {
                var foundEntry = mappedModel.FirstOrDefault(x =>
                    x.DomainAnimeMapping.EpisodeMappings.Count(z => z.AniDbEpisode == episode.EpisodeNumber) > 0);

                if (foundEntry is not null)
                {
                    filteredProviderIds.Add(foundEntry.DomainAnimeMapping.ProviderId);
                }
            }
        }

        // Several duplicated episodes can resolve to the same anime, so ids are made distinct
        // before loading; in the example above, if anime 7 covered both episodes only 7 is loaded
        // once.
        var entriesFound = filteredProviderIds.Distinct().ToList();

        return await RetrieveEntryItemsAsync(entriesFound).ConfigureAwait(false);
    }

    public async Task<bool> SaveAnidbTitleCollectionAsync(IEntity collectionToSave)
    {
        // Only an AnidbTitleCollection is accepted; any other entity throws
        // InvalidOperationException before anything is saved.
        if (collectionToSave is AnidbTitleCollection titleCollection)
        {
            return await _animeCache.SaveAnidbTitleCollectionAsync(titleCollection).ConfigureAwait(false);
        }

        throw new InvalidOperationException(GetErrorString(nameof(AnidbTitleCollection)));
    }

    public async Task<bool> SaveBatchAsync(IEntity batchWrapper)
    {
        if (batchWrapper is DomainBatchStorageModel wrapper)
        {
            // The batch goes through this class's SaveReadmodelsAsync, so a non-anime entry throws
            // there. The result is true only when every saved entry reports success, and an empty
            // result dictionary yields true.
            return (await SaveReadmodelsAsync(wrapper.Entries)
                    .ConfigureAwait(false))
                .All(x => x.Value);
        }

        throw new InvalidOperationException(GetErrorString(ManagementStaticString.DomainBatchStorageModel));
    }

    public async Task<bool> SaveCharacterAsync(IEntity character)
    {
        if (character is not DomainCharacter)
        {
            throw new InvalidOperationException(GetErrorString(nameof(DomainCharacter)));
        }

        return await _characterCache.SaveReadmodelAsync(character).ConfigureAwait(false);
    }

    public async Task<bool> SaveCharacterBatchAsync(IEntity batchWrapper)
    {
        if (batchWrapper is not DomainBatchStorageModel wrapper)
        {
            throw new InvalidOperationException(GetErrorString(ManagementStaticString.DomainBatchStorageModel));
        }

        // Entries of other types are dropped but mark the batch as failed: 5 entries of which 4
        // are characters saves the 4 and returns false.
        var finalResult = true;
        var characterEntries = wrapper.Entries.OfType<DomainCharacter>().ToList();

        if (characterEntries.Count != wrapper.Entries.Count)
        {
            finalResult = false;
        }

        var result = await _characterCache.SaveReadmodelsAsync(characterEntries.OfType<IEntity>().ToList())
            .ConfigureAwait(false);

        return finalResult && result.All(x => x.Value);
    }

    public async Task<bool> SaveImageBatchAsync(IEntity batchWrapper)
    {
        if (batchWrapper is not DomainBatchStorageModel wrapper)
        {
            throw new InvalidOperationException(GetErrorString(ManagementStaticString.DomainBatchStorageModel));
        }

        // The returned value reflects only whether every entry was ImageData; the outcome of each
        // individual image save is not folded in.
        var finalResult = true;

        foreach (var entry in wrapper.Entries)
        {
            if (entry is not ImageData imageData)
            {
                finalResult = false;
                continue;
            }

            AnimeDisplayModel? anime = null;
            // Only an anime already in this cache is retrieved; that retrieval is balanced by the
            // base.EntryNoLongerUsed call at the end of the loop.
            if (await ContainsKeyAsync(imageData.EntryId))
            {
                anime = await RetrieveEntryItemAsync(imageData.EntryId).ConfigureAwait(false);
            }

            // Only a display-provider anime image for a cached model is saved with the flag set
            // and the model's UpdateImage callback, and on success the model's ImageData is
            // replaced; every other image is saved without a callback.
            if (imageData.Provider == _providerManager.DisplayProvider && imageData.DataType == DataTypes.Anime &&
                anime is not null)
            {
                var(success, image) = await _imageManager.SaveImageInStorageAsync(entry, true, anime.UpdateImage)
                    .ConfigureAwait(false);

                if (success)
                {
                    anime.ImageData = image;
                }
            }
            else
            {
                await _imageManager.SaveImageInStorageAsync(entry, false, null);
            }

            if (anime is not null)
            {
                // Calls the base method directly so only this cache's reference is released; the
                // hiding EntryNoLongerUsed would also release the anime cache entry, which this
                // loop never acquired.
                base.EntryNoLongerUsed(imageData.EntryId);
            }
        }

        return finalResult;
    }

    public async Task<bool> SaveMappingBatchAsync(IEntity batchWrapper, bool selfSave)
    {
        if (batchWrapper is not DomainBatchStorageModel wrapper)
        {
            throw new InvalidOperationException(GetErrorString(ManagementStaticString.DomainBatchStorageModel));
        }

        var finalResult = true;
        // As with characters, entries that are not mappings are dropped and make the overall
        // result false.
        var mappingEntries = wrapper.Entries.OfType<DomainAnimeMapping>().ToList();

        if (mappingEntries.Count != wrapper.Entries.Count)
        {
            finalResult = false;
        }

        var result = await _animeMappingCache.SaveReadmodelsAsync(mappingEntries.OfType<IEntity>().ToList())
            .ConfigureAwait(false);

        // Each save result is matched back to its mapping by Id so the mapping records whether it
        // was stored.
        foreach (var entry in result)
        {
            mappingEntries.First(x => x.Id == entry.Key).SetStateOnSave(entry.Value);
        }

        // The provider of the first entry decides for the whole batch whether cached display
        // models get the new mappings; self-saves skip this step.
        if (!selfSave && mappingEntries[0].Provider == _providerManager.DisplayProvider)
        {
            var groupedEntries = mappingEntries.GroupBy(x => x.ProviderId);

            foreach (var group in groupedEntries)
            {
                // Keys are provider ids as strings to match this cache's keys. Only anime already
                // cached are updated; uncached ones receive mappings when loaded through
                // RetrieveMappingsForAnimeAsync.
                if (!await EntryCache.ContainsKeyAsync(group.Key.ToString()).ConfigureAwait(false))
                {
                    continue;
                }

                var entry = await EntryCache.GetAsync(group.Key.ToString()).ConfigureAwait(false);
                entry?.UpdateMappings(group.ToList());
            }
        }

        return finalResult && result.All(x => x.Value);
    }

    public override async Task<bool> SaveReadmodelAsync(IEntity entry)
    {
        // Only DomainAnime is accepted; the check runs before the anime cache is touched.
        if (entry is not DomainAnime domainEntry)
        {
            throw new InvalidOperationException("GlobalCache cannot deal with an entity of this type");
        }

        var result = await _animeCache.SaveReadmodelAsync(entry).ConfigureAwait(false);

        // User data is refreshed only after a successful save of the anime.
        if (result)
        {
            await UpdateUserDataAsync([domainEntry]).ConfigureAwait(false);
        }

        return result;
    }

    public override async Task<Dictionary<int, bool>> SaveReadmodelsAsync(List<IEntity> entries)
    {
        // Every entry must be DomainAnime, otherwise the call throws before any entry is saved.
        if (!entries.TrueForAll(x => x is DomainAnime))
        {
            throw new InvalidOperationException(
                "All entries are not of the same type or the entries are not of a type that the GlobalCache can handle");
        }

        var result = await _animeCache.SaveReadmodelsAsync(entries).ConfigureAwait(false);
        // User data is updated for every entry in the batch, whatever each entry's save result
        // was.
        await UpdateUserDataAsync(entries.Cast<DomainAnime>().ToList()).ConfigureAwait(false);
        return result;
    }

    public async Task<bool> SaveSeiyuuAsync(IEntity seiyuu)
    {
        if (seiyuu is not DomainSeiyuu)
        {
            throw new InvalidOperationException(GetErrorString(nameof(DomainSeiyuu)));
        }

        return await _seiyuuCache.SaveReadmodelAsync(seiyuu).ConfigureAwait(false);
    }

    public async Task<bool> SaveSeiyuuBatchAsync(IEntity batchWrapper)
    {
        if (batchWrapper is not DomainBatchStorageModel wrapper)
        {
            throw new InvalidOperationException(GetErrorString(ManagementStaticString.DomainBatchStorageModel));
        }

        var finalResult = true;
        var seiyuuEntries = wrapper.Entries.OfType<DomainSeiyuu>().ToList();

        if (seiyuuEntries.Count != wrapper.Entries.Count)
        {
            finalResult = false;
        }

        var result = await _seiyuuCache.SaveReadmodelsAsync(seiyuuEntries.OfType<IEntity>().ToList())
            .ConfigureAwait(false);
        // Same filtering rule as the character batch: a mixed batch saves only the seiyuu and
        // returns false.
        return finalResult && result.All(x => x.Value);
    }

    public async Task<List<AnimeDisplayModel>> SearchForAnimeByTitleAsync(string searchText)
    {
        try
        {
            // Search is reported as unavailable while it runs; the finally block restores it even
            // when a step throws.
            CanSearch = false;

            var results = await _animeCache.SearchForEntriesAsync(searchText).ConfigureAwait(false);

            // Mappings and user data are attached before returning, while images load on a
            // background task after the results are already handed back.
            await RetrieveMappingsForMultipleAnimeAsync(results).ConfigureAwait(false);
            await RetrieveUserDataAsync(results).ConfigureAwait(false);

            _ = Task.Run(() =>
            {
                foreach (var anime in results)
                {
                    RetrieveAnimeImage(anime);
                }
            });

            return results;
        }
        finally
        {
            CanSearch = true;
        }
    }

    public void SeiyuuNoLongerInUse(int seiyuuId)
    {
        _seiyuuCache.EntryNoLongerUsed(seiyuuId);
    }

    public async Task<(bool Success, string Message)> UpdateCollectionFileAsync(string sourcePath,
        IFileAddPayload payload,
        AnidbImportFileDetails anidbDetails,
        TargetDetails targetDetails, int providerId)
    {
        return await _fileCache
            .UpdateCollectionFileAsync(sourcePath, payload, anidbDetails, targetDetails, providerId)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Mirrors the anime cache's search flag on this instance and re-raises it with this instance
    /// as sender.
    /// </summary>
    private void AnimeCacheOnCanSearchChanged(object? sender, bool e)
    {
        CanSearch = e;
        CanAnimeSearchChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Called by the base cache when an anime display model leaves it. Keys that are not integers
    /// or values that are not anime display models are ignored; otherwise the model's characters,
    /// mappings and user data each have one reference released.
    /// </summary>
    protected override void CacheItemRemoved(CacheEntryRemovedArguments removedEntryDetails)
    {
        if (!int.TryParse(removedEntryDetails.CacheItem.Key, out _))
        {
            return;
        }

        if (removedEntryDetails.CacheItem.Value is not AnimeDisplayModel model)
        {
            return;
        }

        foreach (var character in model.Characters)
        {
            _characterCache.EntryNoLongerUsed(character.Id);
        }

        foreach (var mapping in model.Mappings)
        {
            _animeMappingCache.EntryNoLongerUsed(mapping.Id);
        }

        _userDataCache.EntryNoLongerUsed(model.Id);
    }

    /// <summary>
    /// Handles evictions from the anime, character and seiyuu caches. A character with loaded
    /// seiyuu releases each seiyuu, an anime with a file collection releases its file cache entry,
    /// and in every case the image for the evicted entry is removed from the image cache.
    /// </summary>
    private async void EntryEvictedFromCache(object? sender, EvictionDetails details)
    {
        if (details is { DataType: DataTypes.Character, RemovedEntry: CharacterDisplayModel { SeiyuuLoaded: true } characterModel })
        {
            foreach (var seiyuu in characterModel.Seiyuu)
            {
                _seiyuuCache.EntryNoLongerUsed(seiyuu.Id);
            }
        }

        if (details is { DataType: DataTypes.Anime, RemovedEntry: AnimeDisplayModel { FileCollection: not null } })
        {
            _fileCache.EntryNoLongerUsed(details.EntryId);
        }

        await _imageManager.RemoveImageFromCacheAsync(details.EntryId, details.Provider, details.DataType)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Builds the message used by the save methods when an entity of the wrong type is passed in.
    /// </summary>
    private static string GetErrorString(string entityName)
    {
        return $"Provided entity is not a {entityName}. The data cannot be persisted";
    }

    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Fire-and-forget: the task is not awaited, so callers continue before images are set on the
    /// models.
    /// </summary>
    private void RequestImagesForAnime(List<AnimeDisplayModel> anime)
    {
        _ = Task.Run(() => { anime.ForEach(RetrieveAnimeImage); });
    }

    private void RequestImagesForCharacters(List<CharacterDisplayModel> characters)
    {
        _ = Task.Run(() => { characters.ForEach(RetrieveCharacterImage); });
    }

    private void RequestImagesForSeiyuu(List<SeiyuuDisplayModel> seiyuu)
    {
        _ = Task.Run(() => { seiyuu.ForEach(RetrieveSeiyuuImage); });
    }

    /// <summary>
    /// Models whose image was already updated are skipped. RetrieveImage receives the model's
    /// UpdateImage callback along with the display provider and data type.
    /// </summary>
    private void RetrieveAnimeImage(AnimeDisplayModel animeDisplayModel)
    {
        if (animeDisplayModel.ImageUpdated)
        {
            return;
        }

        animeDisplayModel.ImageData = _imageManager.RetrieveImage(animeDisplayModel.Id,
            _providerManager.DisplayProvider, DataTypes.Anime, animeDisplayModel.UpdateImage);
    }

    /// <summary>
    /// Same rule as for anime, using the Character data type.
    /// </summary>
    private void RetrieveCharacterImage(CharacterDisplayModel characterDisplayModel)
    {
        if (characterDisplayModel.ImageUpdated)
        {
            return;
        }

        characterDisplayModel.ImageData = _imageManager.RetrieveImage(characterDisplayModel.Id,
            _providerManager.DisplayProvider, DataTypes.Character, characterDisplayModel.UpdateImage);
    }

    /// <summary>
    /// Batch loader the base cache calls for missing keys. An empty key list returns an empty
    /// dictionary without calling the anime cache. Keys are parsed to ints and sorted ascending,
    /// then mappings, file placeholders and user data are attached in turn.
    /// </summary>
    protected override async Task<Dictionary<string, AnimeDisplayModel>> RetrieveEntriesFromRepositoryAsync(
        List<string> keys)
    {
        if (keys.Count == 0)
        {
            return [];
        }

        var animeDisplayModels = await _animeCache.RetrieveEntryItemsAsync(
                keys.Select(int.Parse).OrderBy(x => x).ToList())
            .ConfigureAwait(false);

        await RetrieveMappingsForMultipleAnimeAsync(animeDisplayModels).ConfigureAwait(false);
        await RetrieveFileCollectionPlaceholderForMultipleAnimeAsync(animeDisplayModels).ConfigureAwait(false);
        await RetrieveUserDataAsync(animeDisplayModels).ConfigureAwait(false);

        RequestImagesForAnime(animeDisplayModels);

        // Result keys use the invariant-culture id string so they match the string keys this cache
        // uses.
        return animeDisplayModels.ToDictionary(x => x.Id.ToString(CultureInfo.InvariantCulture), model => model);
    }

    /// <summary>
    /// Single-key loader the base cache calls on a miss. A null model from the anime cache is
    /// returned without any further loading.
    /// </summary>
    protected override async Task<AnimeDisplayModel?> RetrieveEntryFromRepositoryAsync(string key)
    {
        var animeModel = await _animeCache.RetrieveEntryItemAsync(int.Parse(key)).ConfigureAwait(false);

        if (animeModel is not null)
        {
            await RetrieveMappingsForAnimeAsync(animeModel).ConfigureAwait(false);
            await RetrieveFileCollectionPlaceholderForAnimeAsync(animeModel).ConfigureAwait(false);
            await RetrieveUserDataAsync(animeModel).ConfigureAwait(false);

            _ = Task.Run(() => { RetrieveAnimeImage(animeModel); });
        }

        return animeModel;
    }

    private async Task RetrieveFileCollectionPlaceholderForAnimeAsync(AnimeDisplayModel animeDisplayModel)
    {
        // Replaces the model's FileCollection with a placeholder each time; LoadFilesForAnimeAsync
        // fills it later on demand.
        animeDisplayModel.FileCollection = await _fileCache.GetPlaceholderCollectionAsync(animeDisplayModel.Id)
            .ConfigureAwait(false);
    }

    private async Task RetrieveFileCollectionPlaceholderForMultipleAnimeAsync(List<AnimeDisplayModel> models)
    {
        // Placeholders are fetched one anime at a time, each awaited before the next.
        foreach (var model in models)
        {
            await RetrieveFileCollectionPlaceholderForAnimeAsync(model).ConfigureAwait(false);
        }
    }

    private async Task RetrieveMappingsForAnimeAsync(AnimeDisplayModel animeDisplayModel)
    {
        // A model that already has mappings is left alone, so mappings are fetched at most once
        // per model through this path.
        if (animeDisplayModel.Mappings.Count != 0)
        {
            return;
        }

        var mappings = await _animeMappingCache.GetMappingsForAnimeAsync(animeDisplayModel.Id).ConfigureAwait(false);

        animeDisplayModel.Mappings.AddRange(mappings);
    }

    private async Task RetrieveMappingsForMultipleAnimeAsync(IReadOnlyCollection<AnimeDisplayModel> animeDisplayModels)
    {
        // Only models without mappings are requested, and only for the display provider, unlike
        // the single-anime version, which passes no provider.
        var idsList = animeDisplayModels.Where(x => x.Mappings.Count == 0).Select(x => x.Id).ToList();

        var mappings = await _animeMappingCache
            .GetMappingsForMultipleAnimeAsync(idsList, _providerManager.DisplayProvider).ConfigureAwait(false);

        foreach (var mapping in mappings)
        {
            // Each returned group is matched back to its model by anime id and appended to that
            // model's mappings.
            animeDisplayModels.First(x => x.Id == mapping.Key).Mappings.AddRange(mapping.Value);
        }
    }

    private void RetrieveSeiyuuImage(SeiyuuDisplayModel seiyuu)
    {
        if (seiyuu.ImageUpdated)
        {
            return;
        }

        // Same rule as for anime, using the Seiyuu data type.
        seiyuu.ImageData = _imageManager.RetrieveImage(seiyuu.Id, _providerManager.DisplayProvider, DataTypes.Seiyuu,
            seiyuu.UpdateImage);
    }


    /// <summary>
    /// Rebuilds user data for every anime from scratch: expected episodes per anime id, the user
    /// data for those ids and the completed watch-session counts are gathered, then
    /// PopulateUserDataAsync resets each entry's file details and saves them all.
    /// </summary>
    public async Task RebuildUserDataAsync()
    {
        var expectedEpisodes = await _animeCache.GetExpectedEpisodesForAllAnimeAsync().ConfigureAwait(false);
        var userData = await _userDataCache
            .RetrieveUserDataForRebuildAsync(expectedEpisodes.Keys.ToList())
            .ConfigureAwait(false);

        var completedWatchSessions = await _watchSessionCache.GetCompletedWatchSessionsPerAnimeAsync()
            .ConfigureAwait(false);
        await PopulateUserDataAsync(userData, expectedEpisodes, completedWatchSessions)
            .ConfigureAwait(false);
    }

    public async Task<List<AnimeDisplayModel>> RetrieveAnimeWithMissingEpisodesAsync()
    {
        // Anime flagged as missing episodes by the user-data cache are loaded through this cache,
        // so misses get full display models.
        var providerIds = await _userDataCache.GetProviderIdsForAnimeWithMissingEpisodesAsync().ConfigureAwait(false);
        return await RetrieveEntryItemsAsync(providerIds).ConfigureAwait(false);
    }

    public async Task<bool> SaveUserDataAsync(UserData userData)
    {
        // Passes straight to the user-data cache without raising UserDataUpdated.
        return await _userDataCache.SaveReadmodelAsync(userData).ConfigureAwait(false);
    }

    private async Task AddFileToUserDataAsync(IFileAddPayload payload, TargetDetails targetDetails)
    {
        // Nothing is recorded unless both the episode number and the provider anime id are known.
        var episodeNumber = payload.ExtractEpisodeNumber();
        var providerId = payload.ProviderDetails?.AnimeId;
        var episodeType = payload.ProviderDetails?.Type ?? string.Empty;

        if (!episodeNumber.HasValue || !providerId.HasValue)
        {
            return;
        }

        // The per-anime lock is held until the method returns, so concurrent adds and removes for
        // the same anime are applied one after another.
        using var semaphore = await _userDataLock.AcquireSemaphoreSlimAsync(providerId.Value).ConfigureAwait(false);
        {
            var userData = await _userDataCache.RetrieveEntryItemAsync(providerId.Value).ConfigureAwait(false);

            if (userData is not null)
            {
                // A placeholder is first filled from the file cache, so the new root file is added
                // to complete collection details.
                if (userData.IsPlaceholder)
                {
                    // The expected episode count is the highest provider episode in the mapping; a
                    // ProviderEpisodes string ending in '&' leaves it null. Example: mappings for
                    // provider episodes 1 to 12 give 12.
                    int? eps = payload.ProviderDetails is not null &&
                              !payload.ProviderDetails.Mapping.ProviderEpisodes.EndsWith('&')
                        ? payload.ProviderDetails.Mapping.EpisodeMappings.Max(x => x.ProviderEpisode)
                        : null;

                    await PopulateInitialUserDataAsync(providerId.Value, eps, userData).ConfigureAwait(false);
                }

                // Without AniDB file details the source falls back to "www".
                var source = payload.AnidbFileDetails?.FileSource ?? "www";
                var rootId = targetDetails.RootId;

                userData.AddRootFile(episodeNumber.Value, source, rootId, episodeType);

                await _userDataCache.SaveReadmodelAsync(userData).ConfigureAwait(false);
                UserDataUpdated?.Invoke(this, userData);
            }
        }
    }

    private async Task PopulateInitialUserDataAsync(int animeId, int? episodes, UserData userData)
    {
        // Any existing collection details are replaced by a new object sized by the expected
        // episode count, then filled with the file cache's root file details for this anime.
        userData.CollectionFileDetails = new CollectionFileDetails(episodes, userData.ProviderType);

        var fileDetails = await _fileCache.GetFileDetailsForAnimeAsync(animeId, episodes).ConfigureAwait(false);

        foreach (var collection in fileDetails)
        {
            userData.CollectionFileDetails.RootFileDetails.Add(collection);
        }

        // Marking the entry as no longer a placeholder stops later calls from populating it again.
        userData.LastUpdate = DateTime.Now;
        userData.IsPlaceholder = false;

        await _userDataCache.SaveReadmodelAsync(userData).ConfigureAwait(false);
        UserDataUpdated?.Invoke(this, userData);
    }

    private async Task PopulateUserDataAsync(List<UserData> userData, Dictionary<int, int?> episodeDetails,
        Dictionary<int, int> completedWatchSessions)
    {
        // One file-cache query covers every anime id in episodeDetails, which can include ids that
        // have no entry in userData.
        var fileDetails = await _fileCache.GetFileDetailsForAnimeAsync(episodeDetails).ConfigureAwait(false);

        foreach (var data in userData)
        {
            // An anime missing from episodeDetails gets a null expected count, the default for
            // int?.
            episodeDetails.TryGetValue(data.ProviderId, out var expectedEpisodes);
            data.ExpectedEpisodes = expectedEpisodes;
            data.CollectionFileDetails = new CollectionFileDetails(expectedEpisodes, data.ProviderType);

            if (fileDetails.TryGetValue(data.ProviderId, out var fileCollection))
            {
                foreach (var file in fileCollection)
                {
                    data.CollectionFileDetails.RootFileDetails.Add(file);
                }
            }

            // Times watched is set only when a completed-session count exists; otherwise the
            // previous value is kept.
            if (completedWatchSessions.TryGetValue(data.ProviderId, out var watchSessions))
            {
                data.TimesWatched = watchSessions;
            }

            data.LastUpdate = DateTime.Now;
            data.IsPlaceholder = false;
        }

        // Saved as one batch; no UserDataUpdated or batch event is raised here.
        await _userDataCache.SaveReadmodelsAsync(userData.Cast<IEntity>().ToList()).ConfigureAwait(false);
    }

    private async Task RemoveFileFromUserDataAsync(int providerId, int episodeNumber, int rootId)
    {
        // Shares the per-anime lock with AddFileToUserDataAsync; when no user data exists for the
        // anime, nothing is changed and no event is raised.
        using var semaphore = await _userDataLock.AcquireSemaphoreSlimAsync(providerId).ConfigureAwait(false);
        {
            var userData = await _userDataCache.RetrieveEntryItemAsync(providerId).ConfigureAwait(false);

            if (userData is not null)
            {
                userData.RemoveRootFile(episodeNumber, rootId);

                await _userDataCache.SaveReadmodelAsync(userData).ConfigureAwait(false);
                UserDataUpdated?.Invoke(this, userData);
            }
        }
    }

    private async Task RetrieveUserDataAsync(AnimeDisplayModel anime)
    {
        // The fetched instance becomes the model's UserData only when the model still holds a
        // placeholder.
        var userData = await _userDataCache.RetrieveEntryItemAsync(anime.Id).ConfigureAwait(false);

        // Only a placeholder on the model is replaced. AiringStatus, ProviderType and ExpectedEpisodes
        // are set after PopulateInitialUserDataAsync has saved, so this call does not persist them.
        if (anime.UserData.IsPlaceholder && userData is not null)
        {
            await PopulateInitialUserDataAsync(anime.Id, anime.DomainAnime.Episodes, userData)
                .ConfigureAwait(false);

            userData.AiringStatus = anime.DomainAnime.Status;
            userData.ProviderType = anime.DomainAnime.Type;
            userData.ExpectedEpisodes = anime.DomainAnime.Episodes;

            anime.UserData = userData;
        }
    }

    private async Task RetrieveUserDataAsync(List<AnimeDisplayModel> anime)
    {
        // All user data for the batch is fetched at once, then only the placeholders are
        // populated.
        var ids = anime.Select(x => x.Id).ToList();
        var userData = await _userDataCache.RetrieveEntryItemsAsync(ids).ConfigureAwait(false);

        var placeholders = userData.Where(x => x.IsPlaceholder).ToList();

        if (placeholders.Count > 0)
        {
            // Expected episodes come from each model's DomainAnime and cover every anime in the
            // batch, not only the placeholders.
            var episodeList = anime.Select(x => new
                    { animeId = x.Id, episodes = x.DomainAnime.Episodes })
                .ToDictionary(x => x.animeId, z => z.episodes);

            var completedWatchSessions = await _watchSessionCache.GetCompletedWatchSessionsPerAnimeAsync()
                .ConfigureAwait(false);

            await PopulateUserDataAsync(placeholders, episodeList, completedWatchSessions).ConfigureAwait(false);
        }

        foreach (var entry in anime)
        {
            // Each model's user data is matched by ProviderId, then type, airing status and
            // expected episodes are overwritten in memory from its DomainAnime.
            entry.UserData = userData.First(x => x.ProviderId == entry.Id);
            entry.UserData.ProviderType = entry.DomainAnime.Type;
            entry.UserData.AiringStatus = entry.DomainAnime.Status;
            entry.UserData.ExpectedEpisodes = entry.DomainAnime.Episodes;
        }
    }

    /// <summary>
    /// Applies saved anime data to the matching user data under the retrieval lock, saves what
    /// changed and notifies listeners.
    /// </summary>
    private async Task UpdateUserDataAsync(IReadOnlyCollection<DomainAnime> anime)
    {
        try
        {
            await _retrievalLock.WaitAsync().ConfigureAwait(false);

            var ids = anime.Select(x => x.Id).ToList();
            var userData = await _userDataCache.RetrieveEntryItemsAsync(ids).ConfigureAwait(false);

            var updatedUserdata = new List<UserData>();
            foreach (var entry in userData)
            {
                var updateEntry = entry;
                // The saved anime is matched to its user data through the user data's ProviderId.
                var animeEntry = anime.First(x => x.Id == entry.ProviderId);
                var providerKey = entry.ProviderId.ToString(CultureInfo.InvariantCulture);

                // For an anime whose display model is cached, the model's own UserData takes the
                // update and is saved. Uncached entries are saved only when UpdateFromAnime
                // reports a change.
                if (await EntryCache.ContainsKeyAsync(providerKey).ConfigureAwait(false))
                {
                    var animeModel = await EntryCache.GetAsync(providerKey).ConfigureAwait(false);
                    updateEntry = animeModel.UserData;
                    updateEntry.UpdateFromAnime(animeEntry);
                    updatedUserdata.Add(updateEntry);
                }
                else if (updateEntry.UpdateFromAnime(animeEntry))
                {
                    updatedUserdata.Add(entry);
                }
            }

            // Nothing is saved or raised when no entry changed. One changed entry raises
            // UserDataUpdated, more raise UserDataBatchUpdated: saving three anime of which only
            // one uncached entry changed raises a single UserDataUpdated.
            if (updatedUserdata.Count > 0)
            {
                await _userDataCache.SaveReadmodelsAsync(updatedUserdata.Cast<IEntity>().ToList())
                    .ConfigureAwait(false);
                if (updatedUserdata.Count == 1)
                {
                    UserDataUpdated?.Invoke(this, updatedUserdata[0]);
                }
                else
                {
                    UserDataBatchUpdated?.Invoke(this, updatedUserdata);
                }
            }
        }
        finally
        {
            // Released in finally so an exception during the update does not leave later anime
            // saves waiting.
            _retrievalLock.Release();
        }
    }
}
