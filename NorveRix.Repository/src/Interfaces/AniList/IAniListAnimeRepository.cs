/*
 * Extends the DomainAnime anime repository with a title lookup by AniList id and a lookup that
 * turns MAL ids into provider ids.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Models.Anime;

namespace NorveRix.Repository.Interfaces.AniList;

public interface IAniListAnimeRepository : IAnimeRepository<DomainAnime>
{
    Task<string> GetAniListTitleByIdAsync(int aniListId);

    Task<List<int>> GetProviderIdsByMalIdsAsync(List<int> malIds);
}
