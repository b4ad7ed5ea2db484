/*
 * Extends the DomainAnime anime repository with storing and reading AniDB title collections, one
 * at a time or in batches. It also returns lists of ids found by MAL id or changed after a given
 * date.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Models.Anidb;
using NorveRix.Models.Anime;

namespace NorveRix.Repository.Interfaces.Anidb;

public interface IAnidbAnimeRepository : IAnimeRepository<DomainAnime>
{
    Task<bool> AddOrUpdateTitlesAsync(AnidbTitleCollection titleCollection);
    Task<bool> BatchAddOrUpdateTitlesAsync(IList<AnidbTitleCollection> titleCollections);
    Task<List<int>> GetAnimeWithMalResourceAsync(int malId);
    Task<List<int>> GetTitleIdsUpdatedAfterDateAsync(DateTime lastUpdate);
    Task<AnidbTitleCollection> GetTitlesByIdAsync(int id);
}
