/*
 * Serves anime mapping display models, either for one provider id in the display provider's id
 * space or for a batch of provider ids. Mapping ids come from the anime mapping repository, and
 * the inherited RetrieveEntryItemsAsync turns them into display models. After loading, mappings
 * that lack an AniDB title or a provider title have those titles looked up through the repository
 * manager. The looked-up titles are written onto the shared DomainAnimeMapping and passed to
 * SaveReadmodelsAsync. The remaining public methods forward straight to the mapping repository,
 * and eviction needs no cleanup, so CacheItemRemoved is empty.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Caching;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.Caching;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Repository.ExtensionMethods;
using NorveRix.Repository.Interfaces;
using NorveRix.Management.CacheBase;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Settings.Interfaces.Performance;
using NorveRix.Settings.Interfaces.Provider;

namespace NorveRix.Management.Caches;

/// <summary>
///     Cache implementation for the Mapping cache
/// </summary>
[AutomaticContainerRegistration(typeof(IAnimeMappingCache), ServiceReuse.Singleton)]
public sealed class AnimeMappingCache
    : CacheBase<DomainAnimeMapping, AnimeMappingDisplayModel>, 
        IAnimeMappingCache
{
    /// <inheritdoc />
    public AnimeMappingCache(IRepositoryManager repositoryManager, ILogger logger, IProviderManager providerManager,
                             IPerformanceManager performanceManager)
        : base(performanceManager.CacheEvictionDuration, repositoryManager, logger, providerManager, performanceManager)
    {
    }

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <inheritdoc />
    public string CacheDescription { get; } = "The mapping cache is a low level cache that NORVERIX uses to manage anime mapping entries.";

    /// <inheritdoc />
    public string CacheName { get; } = "Mappings";
    
    /// <inheritdoc />
    public async Task<List<DomainAnimeMapping>> GetMappingsForAnidbIdAsync(int anidbId)
        => (await RepositoryManager.RetrieveAnimeMappingRepository().GetShowsThatContainAnidbMappingAsync(anidbId)
                                   .ConfigureAwait(false)).ToList();

    /// <inheritdoc />
    public async Task<List<AnimeMappingDisplayModel>> GetMappingsForAnimeAsync(int providerId)
    {
        // Resolves which mapping ids belong to this id, reading it as an id of the current
        // DisplayProvider.
        var mappingIds = await RepositoryManager.RetrieveAnimeMappingRepository()
                                            .GetMappingIdsForAnimeAsync(providerId, ProviderManager.DisplayProvider)
                                            .ConfigureAwait(false);

        // With no mapping ids, nothing is loaded and the method falls through to the empty list.
        if (mappingIds.Count > 0)
        {
            // A failure while loading or while filling in titles is logged and swallowed. The
            // caller then gets an empty list, not the partly processed models.
            try
            {
                var mappings = await RetrieveEntryItemsAsync(mappingIds).ConfigureAwait(false);

                // Both title checks change the same model objects in place, so the list returned
                // below already holds any fetched titles.
                await CheckForMissingAniDbTitlesAsync(mappings).ConfigureAwait(false);

                await CheckForMissingAniListTitlesAsync(mappings).ConfigureAwait(false);

                return mappings;
            }
            catch (Exception e)
            {
                Logger.Warning(e, "An error occurred while fetching mappings for Anime {AniDbId}", providerId);
            }
        }

        return new List<AnimeMappingDisplayModel>();
    }

    /// <inheritdoc />
    public async Task<Dictionary<int, List<AnimeMappingDisplayModel>>> GetMappingsForMultipleAnidbIdsAsync(
        List<int> anidbIds)
    {
        // These domain mappings are wrapped directly with CreateNewModel rather than loaded
        // through RetrieveEntryItemsAsync, so no title checks run on them.
        var mappings = await RepositoryManager.RetrieveAnimeMappingRepository()
                                          .GetMappingsForMultipleAnidbIdsAsync(anidbIds).ConfigureAwait(false);

        return mappings.ToDictionary(x => x.Key, x => x.Value
                                                       .Select(CreateNewModel).ToList());
    }

    /// <inheritdoc />
    public async Task<Dictionary<int, List<AnimeMappingDisplayModel>>> GetMappingsForMultipleAnimeAsync(
        List<int> providerIds, DataProviders provider)
    {
        // Maps each requested provider id to the mapping ids linked to it.
        var mappingIds = await RepositoryManager
                               .RetrieveAnimeMappingRepository()
                               .BatchRetrieveMappingIdsAsync(providerIds, provider).ConfigureAwait(false);

        // Flattens the lists so that a mapping shared by several anime is loaded once. For
        // example, {1: [10, 11], 2: [11, 12]} becomes [12, 11, 10].
        var idsToRetrieve = mappingIds.SelectMany(x => x.Value)
                                      .Distinct()
                                      .OrderByDescending(x => x).ToList();

        if (idsToRetrieve.Count > 0)
        {
            var mappings = await RetrieveEntryItemsAsync(idsToRetrieve).ConfigureAwait(false);

            // Seeds every distinct requested id with an empty list, so anime without mappings
            // still appear as keys. Distinct is needed because the dictionary constructor throws
            // on duplicate keys.
            var resultDictionary = new Dictionary<int, List<AnimeMappingDisplayModel>>(
                providerIds.Distinct()
                           .Select(x => new KeyValuePair<int, List<AnimeMappingDisplayModel>>(x, [])));

            // Check the titles
            await CheckForMissingAniDbTitlesAsync(mappings).ConfigureAwait(false);
            
            // Titles are filled in before grouping, so every group sees the updated models.
            await CheckForMissingAniListTitlesAsync(mappings).ConfigureAwait(false);

            // Each id the repository returned gets the loaded models whose Id is in its list,
            // replacing the seeded empty list.
            foreach (var entry in mappingIds)
            {
                resultDictionary[entry.Key] = mappings
                    .Where(x => entry.Value.Contains(x.Id))
                    .ToList();
            }

            return resultDictionary;
        }

        // When no mapping ids exist at all, the result has no keys, not even the seeded empty
        // lists of the branch above.
        return new Dictionary<int, List<AnimeMappingDisplayModel>>();
    }

    /// <inheritdoc />
    public async Task<List<int>> GetMappingsThatHaveNotBeenSynchronizedAsync(DataProviders provider) =>
        await RepositoryManager.RetrieveAnimeMappingRepository()
                               .GetMappingsThatHaveNotBeenSynchronizedAsync(provider)
                               .ConfigureAwait(false);

    /// <inheritdoc />
    public async Task<List<int>> GetProviderIdsUpdatedAfterLastUpdateAsync(DateTime lastUpdate, DataProviders provider)
        => await RepositoryManager.RetrieveAnimeMappingRepository()
                                  .GetProviderIdsUpdatedAfterLastUpdateAsync(lastUpdate, provider)
                                  .ConfigureAwait(false);

    /// <inheritdoc />
    public async Task MarkMappingEntriesAsSynchronizedAsync(List<int> providerIds, DataProviders provider)
    {
        await RepositoryManager.RetrieveAnimeMappingRepository()
                               .MarkMappingEntriesAsSynchronizedAsync(providerIds, provider)
                               .ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task RemoveAllMappingsForIdAsync(int providerId, DataProviders provider)
    {
        await RepositoryManager.RetrieveAnimeMappingRepository().RemoveAllMappingForProviderAsync(providerId, provider)
                               .ConfigureAwait(false);
    }

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    protected override void CacheItemRemoved(CacheEntryRemovedArguments removedEntryDetails) { }

    /// <summary>
    /// Picks models whose DisplayTitle is null, empty or StaticStrings.Unknown, and awaits one
    /// lookup at a time. Only entries with an AnidbId get a title, but all picked entries are saved
    /// afterwards.
    /// </summary>
    private async Task CheckForMissingAniDbTitlesAsync(List<AnimeMappingDisplayModel> mappings)
    {
        // Check titles (as they've been omitted because they haven't been fetched)
        var missingTitles = mappings
                            .Where(x => string.IsNullOrEmpty(x.DisplayTitle) || x.DisplayTitle ==
                                        StaticStrings.Unknown).ToList();

        // Fetch the missing titles first
        foreach (var entry in missingTitles)
        {
            if (entry.DomainAnimeMapping.AnidbId.HasValue)
            {
                var title = await RepositoryManager.RetrieveAnidbTitleForIdAsync(entry.DomainAnimeMapping.AnidbId.Value)
                                                   .ConfigureAwait(false);

                entry.DomainAnimeMapping.AnidbTitle = title;
                // The display title is refreshed too, so a later call no longer selects this entry
                // as missing.
                entry.DisplayTitle                  = entry.DomainAnimeMapping.AnidbTitle;
            }
        }

        // Save the missing titles to the cache to avoid having to do the checks again
        if (missingTitles.Count > 0)
        {
            // Casts each domain mapping to IEntity, the element type SaveReadmodelsAsync takes.
            var domainEntries = missingTitles.Select(x => (IEntity)x.DomainAnimeMapping).ToList();
            await SaveReadmodelsAsync(domainEntries).ConfigureAwait(false);
        }
    }
    
    /// <summary>
    /// Unlike the AniDB check, this one tests ProviderTitle on the domain mapping, not the display
    /// title, and looks each title up by ProviderId, one entry after another.
    /// </summary>
    private async Task CheckForMissingAniListTitlesAsync(List<AnimeMappingDisplayModel> mappings)
    {
        // Check titles (as they've been omitted because they haven't been fetched)
        var missingTitles = mappings.Where(x => string.IsNullOrEmpty(x.DomainAnimeMapping.ProviderTitle)).ToList();

        // Fetch the missing titles first
        foreach (var entry in missingTitles.Select(x => x.DomainAnimeMapping))
        {
            var title = await RepositoryManager.RetrieveAniListTitleForIdAsync(entry.ProviderId).ConfigureAwait(false);
            entry.ProviderTitle = title;
        }

        // Save the missing titles to the cache to avoid having to do the checks again
        if (missingTitles.Count > 0)
        {
            var domainEntries = missingTitles.Select(x => (IEntity)x.DomainAnimeMapping).ToList();
            await SaveReadmodelsAsync(domainEntries).ConfigureAwait(false);
        }
    }

    /// <inheritdoc />
    protected override AnimeMappingDisplayModel CreateNewModel(DomainAnimeMapping entry) => new(entry);

    /// <inheritdoc />
    protected override IBatchRepository<DomainAnimeMapping> GetRepository(DataProviders provider)
        => RepositoryManager.RetrieveAnimeMappingRepository();

    /// <inheritdoc />
    protected override Task UpdateEntryAsync(AnimeMappingDisplayModel cacheEntry, DomainAnimeMapping updateEntry)
    {
        // Passes the new data to the existing DomainAnimeMapping's Update, so the cached display
        // model keeps its instance. The work is synchronous, so a completed task is returned.
        cacheEntry.DomainAnimeMapping.Update(updateEntry);

        return Task.CompletedTask;
    }
}
