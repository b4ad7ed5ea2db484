/*
 * Generic character repository that combines favorite marking with batch storage. It adds
 * character id lookups for one anime, or a dictionary built over a list of anime ids.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Models.Interfaces;

namespace NorveRix.Repository.Interfaces;

public interface ICharacterRepository<T> : IFavoriteRepository, IBatchRepository<T> where T : class, IDatabaseEntity
{
    Task<List<int>> GetCharacterIdsForAnimeAsync(int animeId);
    Task<Dictionary<int, List<int>>> GetCharacterIdsForMultipleAnimeAsync(List<int> animeIds);
}
