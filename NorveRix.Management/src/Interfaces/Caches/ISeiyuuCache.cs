/*
 * Specializes the searchable cache for SeiyuuDisplayModel. It adds seiyuu lookups by anime, by one
 * character, or by many characters as a dictionary keyed by character id. It also gives the
 * character ids for a seiyuu and raises an eviction event carrying EvictionDetails.
 */
using NorveRix.Models.Cache;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;

namespace NorveRix.Management.Interfaces.Caches;

public interface ISeiyuuCache : ISearchableCache<SeiyuuDisplayModel>
{
    event EventHandler<EvictionDetails>? EntryEvictedFromCache;

    Task<List<int>> GetCharacterIdsForSeiyuuAsync(int seiyuuId);
    Task<List<int>> GetImageIdsUpdatedAfterDateAsync(DateTime lastUpdate, DataProviders provider);
    Task<List<SeiyuuDisplayModel>> GetSeiyuuForAnimeAsync(int animeId);
    Task<List<SeiyuuDisplayModel>> GetSeiyuuForCharacterAsync(int characterId);
    Task<Dictionary<int, List<SeiyuuDisplayModel>>> GetSeiyuuForMultipleCharactersAsync(List<int> characterIds);
}
