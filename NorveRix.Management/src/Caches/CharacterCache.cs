/*
 * Loads character display models for one or many anime through the display provider's character
 * repository and the inherited RetrieveEntryItemsAsync. Each model built by CreateNewModel
 * subscribes this cache to its character's FavoriteValueChanged event, and the handler writes the
 * new favorite state through the repository. When an entry leaves the cache, CacheItemRemoved
 * drops that subscription and raises EntryEvictedFromCache. The eviction time handed to the base
 * class is the performance manager's eviction duration plus CharacterCacheStaggerTime, along with
 * the index managers and DataTypes.Character.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Caching;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using NorveRix.Models.Cache;
using NorveRix.Models.Character;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Images;
using NorveRix.Repository.Interfaces;
using NorveRix.Repository.Interfaces.Images;
using NorveRix.Management.CacheBase;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Settings.Interfaces.Performance;
using NorveRix.Settings.Interfaces.Provider;

namespace NorveRix.Management.Caches;

/// <summary>
///     Cache implementation for the character Cache.
/// </summary>
[AutomaticContainerRegistration(typeof(ICharacterCache), ServiceReuse.Singleton)]
public sealed class CharacterCache
    : SearchableCacheBase<DomainCharacter, CharacterDisplayModel>, 
        ICharacterCache
{
    /// <inheritdoc />
    public CharacterCache(IRepositoryManager repositoryManager, ILogger logger, IProviderManager providerManager,
                          IPerformanceManager performanceManager, IIndexManager[] indexManagers)
        : base(performanceManager.CacheEvictionDuration.Add(performanceManager.CharacterCacheStaggerTime),
               repositoryManager, logger, providerManager, performanceManager, indexManagers, DataTypes.Character) { }

    /// <inheritdoc />
    public event EventHandler<EvictionDetails>? EntryEvictedFromCache;

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <inheritdoc />
    public string CacheDescription { get; } =
        "The character cache is a low level cache that NORVERIX uses to manage character entries.";

    /// <inheritdoc />
    public string CacheName { get; } = "Character";

    /// <inheritdoc />
    public async Task<List<CharacterDisplayModel>> GetCharactersForAnimeAsync(int animeId)
    {
        // Character ids are looked up in the current DisplayProvider's repository.
        var characterIds = await RepositoryManager.RetrieveCharacterRepository(ProviderManager.DisplayProvider)
                                                  .GetCharacterIdsForAnimeAsync(animeId).ConfigureAwait(false);

        if (characterIds.Count == 0)
        {
            return [];
        }

        // Load failures are logged and end in an empty list instead of an exception.
        try
        {
            return await RetrieveEntryItemsAsync(characterIds).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            Logger.Warning(e, "An error occurred while fetching characters for Anime {AniDbId}", animeId);
        }

        return [];
    }

    /// <inheritdoc />
    public async Task<Dictionary<int, List<CharacterDisplayModel>>> GetCharactersForMultipleAnimeAsync(
        List<int> animeIds)
    {
        var characterIds = await RepositoryManager.RetrieveCharacterRepository(ProviderManager.DisplayProvider)
                                                  .GetCharacterIdsForMultipleAnimeAsync(animeIds)
                                                  .ConfigureAwait(false);

        // Flattens and deduplicates so that characters shared between anime are loaded once. For
        // example, {5: [3, 7], 6: [7]} becomes [7, 3].
        var idsToRetrieve = characterIds.SelectMany(x => x.Value)
                                        .Distinct().OrderByDescending(x => x).ToList();
        if (idsToRetrieve.Count > 0)
        {
            var characters = await RetrieveEntryItemsAsync(idsToRetrieve).ConfigureAwait(false);

            // Every distinct requested anime starts with an empty list, so anime without
            // characters are still keys. Duplicates would make this constructor throw.
            var resultDictionary = new Dictionary<int, List<CharacterDisplayModel>>(animeIds.Distinct().Select(x =>
                new KeyValuePair<int, List<CharacterDisplayModel>>(x, [])));

            // Replaces each seeded list with the loaded characters whose Id appears in that
            // anime's id list.
            foreach (var entry in characterIds)
            {
                resultDictionary[entry.Key] = characters.Where(x => entry.Value.Contains(x.Id))
                                                        .ToList();
            }

            return resultDictionary;
        }

        // With no character ids at all, the dictionary is returned without any keys.
        return new Dictionary<int, List<CharacterDisplayModel>>();
    }

    /// <inheritdoc />
    public async Task<List<int>> GetImageIdsUpdatedAfterDateAsync(DateTime lastUpdate, DataProviders provider) =>
        await RepositoryManager.RetrieveRepository<IImageRepository, ImageData>()
                               .GetIdsUpdatedAfterDateAsync(lastUpdate, provider, DataTypes.Character)
                               .ConfigureAwait(false);

    /// <inheritdoc />
    protected override void CacheItemRemoved(CacheEntryRemovedArguments removedEntryDetails)
    {
        // Unsubscribe from the event handlers
        if (removedEntryDetails.CacheItem.Value is CharacterDisplayModel entry)
        {
            // Undoes the subscription made in CreateNewModel, so the evicted character no longer
            // triggers repository writes from this cache.
            entry.DomainCharacter.FavoriteValueChanged -= CharacterOnFavoriteValueChanged;

            // Notify any subscribers that this item has been removed
            var eviction = new EvictionDetails(entry.Id, entry.DomainCharacter.Provider, DataTypes.Character, entry);

            // Invoke the event
            EntryEvictedFromCache?.Invoke(this, eviction);
        }
    }

    /// <summary>
    /// Reacts only when the sender is a DomainCharacter and uses its Id.
    /// </summary>
    private void CharacterOnFavoriteValueChanged(object? sender, bool isFavorite)
    {
        if (sender is DomainCharacter domainCharacterFavorite)
        {
            // The repository call is started but not awaited, so the handler returns before the
            // write finishes.
            RepositoryManager.RetrieveCharacterRepository(ProviderManager.DisplayProvider)
                             .MarkAsFavoriteAsync(domainCharacterFavorite.Id,
                                                  isFavorite).ConfigureAwait(false);
        }
    }

    /// <inheritdoc />
    protected override CharacterDisplayModel CreateNewModel(DomainCharacter entry)
    {
        var model = new CharacterDisplayModel(entry);

        // Every model built here is subscribed. CacheItemRemoved relies on this to find something
        // to unsubscribe.
        entry.FavoriteValueChanged += CharacterOnFavoriteValueChanged;

        return model;
    }

    /// <inheritdoc />
    protected override IBatchRepository<DomainCharacter> GetRepository(DataProviders provider) =>
        RepositoryManager.RetrieveCharacterRepository(provider);

    /// <inheritdoc />
    protected override Task UpdateEntryAsync(CharacterDisplayModel cacheEntry, DomainCharacter updateEntry)
    {
        // Updates the existing DomainCharacter in place, so the favorite subscription on that
        // instance stays valid.
        cacheEntry.DomainCharacter.Update(updateEntry);

        return Task.CompletedTask;
    }
}
