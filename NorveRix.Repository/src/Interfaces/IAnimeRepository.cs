/*
 * Generic anime repository for any IDatabaseEntity class. It adds batch storage and queries by
 * season, title match, missing mappings and last update. The expected-episode query maps int ids
 * to nullable ints, so a missing count stays null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Models.Interfaces;
using NorveRix.Models.Season;

namespace NorveRix.Repository.Interfaces;

public interface IAnimeRepository<T> : IBatchRepository<T> where T : class, IDatabaseEntity
{
    Task<bool> CheckIfAnimeDataRequiredUpdateAsync(int id);
    Task<Dictionary<int, int?>> GetExpectedEpisodesForAllAnimeAsync();
    Task<ICollection<int>> GetAnimeIdsForSeasonAsync(string season);
    Task<List<int>> GetIdsForAnimeWithoutMappingsAsync();
    Task<DateTime> GetLastUpdateForShowAsync(int animeId);
    Task<ICollection<SeasonDetails>> GetSeasonsWithAnimeAsync();
    Task<List<int>> GetShowsByTitleMatchAsync(string titleToSearch);
}
