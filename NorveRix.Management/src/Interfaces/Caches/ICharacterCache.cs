/*
 * Searchable cache of character display models, with a lookup by anime, a lookup of image change
 * ids, and an event raised on eviction.
 */
using NorveRix.Models.Cache;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;

namespace NorveRix.Management.Interfaces.Caches;

/// <summary>
/// Searchable, reference-counted cache of characters.
/// </summary>
public interface ICharacterCache : ISearchableCache<CharacterDisplayModel>, ICacheInformation
{
    /// <summary>
    /// Carries the EvictionDetails of the evicted entry.
    /// </summary>
    event EventHandler<EvictionDetails>? EntryEvictedFromCache;

    Task<List<CharacterDisplayModel>> GetCharactersForAnimeAsync(int animeId);
    Task<List<int>> GetImageIdsUpdatedAfterDateAsync(DateTime lastUpdate, DataProviders provider);
}
