/*
 * Generic seiyuu repository that combines favorite marking with batch storage. It adds id lookups
 * linking seiyuu, characters and anime, including a dictionary form over a list of character ids.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Models.Interfaces;

namespace NorveRix.Repository.Interfaces;

public interface ISeiyuuRepository<T> : IFavoriteRepository, IBatchRepository<T> where T : class, IDatabaseEntity
{
    Task<List<int>> GetCharacterIdsForSeiyuuAsync(int seiyuuId);
    Task<List<int>> GetSeiyuuIdsForAnimeAsync(int animeId);
    Task<List<int>> GetSeiyuuIdsForCharacterAsync(int characterId);
    Task<Dictionary<int, List<int>>> GetSeiyuuIdsForMultipleCharactersAsync(List<int> characterIds);
}
