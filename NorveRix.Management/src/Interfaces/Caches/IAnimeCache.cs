using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Anime;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.Anidb;
using NorveRix.Models.Cache;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Season;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Management.Interfaces.Caches;

/// <summary>
/// Extends the searchable AnimeDisplayModel cache with provider-specific lookups, mapping queries
/// and AniDB title storage.
/// </summary>
public interface IAnimeCache : ISearchableCache<AnimeDisplayModel>
{
    /// <summary>
    /// Raised when an entry leaves the cache; EvictionDetails carries the details of that entry.
    /// </summary>
    event EventHandler<EvictionDetails> EntryEvictedFromCache;
    
    
    /// <summary>
    /// The id is read against the given provider, so pass the provider that issued it.
    /// </summary>
    Task<bool> CheckIfAnimeRequiredUpdateAsync(int id, DataProviders provider);

    Task<IEnumerable<int>> GetAllAnimeIdsAsync();

    Task<DomainAnime> GetAnidbAnimeByIdAsync(int anidbId);

    /// <summary>
    /// Returns a list because more than one AniDB anime may carry the same MAL id.
    /// </summary>
    Task<List<DomainAnime>> GetAniDbAnimeWithMalResourceAsync(int malId);

    /// <summary>
    /// Returns all AniDB titles that have been updated after the specified date.
    /// </summary>
    /// <param name="lastCheck">The date to compare against.</param>
    Task<List<int>> GetAnidbTitleIdsUpdatedAfterDateAsync(DateTime lastCheck);

    Task<List<AnimeDisplayModel>> GetAniListAnimeByMalIdAsync(List<int> malIds);
    Task<List<int>> GetAnimeIdsWithoutMappingsAsync();

    Task<List<DomainAnimeMapping>> GetAnimeMappingsByAnidbIdAndEpisodeTypeAsync(int anidbId, string anidbEpisodeType);

    /// <summary>
    /// Values are nullable because an anime may have no expected episode count.
    /// </summary>
    Task<Dictionary<int, int?>> GetExpectedEpisodesForAllAnimeAsync();

    Task<List<int>> GetImageIdsUpdatedAfterDateAsync(DateTime lastUpdate, DataProviders provider);

    Task<DateTime> GetLastUpdateForShowAsync(int animeId, DataProviders provider);

    Task<ICollection<SeasonDetails>> GetSeasonsAsync();

    /// <summary>
    /// The watch manager is supplied here rather than through the constructor.
    /// </summary>
    void InjectEntries(IWatchManager watchManager);

    Task<ICollection<int>> RetrieveAnimeIdsForSeasonAsync(string season);

    /// <summary>
    /// Saves a batch wrapper of AniDB title collections to the cache.
    /// </summary>
    /// <param name="batchWrapper">The batch wrapper containing the collections to save.</param>
    Task<bool> SaveAnidbTitleBatchCollectionAsync(IEntity batchWrapper);

    /// <summary>
    /// Saves an AniDB title collection to the cache.
    /// </summary>
    /// <param name="collectionToSave">The collection to save.</param>
    Task<bool> SaveAnidbTitleCollectionAsync(AnidbTitleCollection collectionToSave);
}
