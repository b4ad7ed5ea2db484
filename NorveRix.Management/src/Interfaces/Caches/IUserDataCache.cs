/*
 * Declares a reference-counted cache of UserData. Its queries return anime or provider id lists,
 * and a single lookup by id may return null. It also has a batch fetch by anime ids for rebuilding
 * and a UserData update event.
 */
using NorveRix.Models.Enumerations;
using NorveRix.Models.User;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Management.Interfaces.Caches;

public interface IUserDataCache : IReferenceCountingCache<UserData>
{
    Task<List<int>> GetAnimeIdsForWatchStatusAsync(WatchStatus watchStatus);
    Task<List<int>> GetProviderIdsForAnimeWithMissingEpisodesAsync();
    Task<UserData?> GetUserDataByIdAsync(int userDataId);
    Task<List<UserData>> RetrieveUserDataForRebuildAsync(List<int> animeIds);
    event EventHandler<UserData> UserDataUpdated;
}
