/*
 * Stores UserData records in batches and queries them by watch status, by a provider with one
 * provider id or a list of them, and by anime with missing episodes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Models.Enumerations;
using NorveRix.Models.User;

namespace NorveRix.Repository.Interfaces;

using UserData = NorveRix.Models.User.UserData;

public interface IUserDataRepository : IBatchRepository<UserData>
{
    Task<List<int>> GetAnimeIdsForWatchStateAsync(WatchStatus watchStatus);
    Task<int?> GetProviderIdForUserDataAsync(int userDataId);
    Task<List<int>> GetProviderIdsForAnimeWithMissingEpisodesAsync();
    Task<List<UserData>> GetUserDataForAnimeAsync(List<int> providerIds, DataProviders provider);
    Task<UserData> GetUserDataForAnimeAsync(int providerId, DataProviders provider);
}
