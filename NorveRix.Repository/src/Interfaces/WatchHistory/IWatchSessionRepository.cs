/*
 * Stores UserWatchSessionModel records in batches and queries them per provider. It returns
 * int-to-int totals per anime, anime ids without a session, and sessions for one anime or a
 * dictionary over many. A watch entry id resolves to a pair of optional session and provider anime
 * ids.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Models.Enumerations;
using NorveRix.Models.User.WatchHistory;

namespace NorveRix.Repository.Interfaces.WatchHistory;

public interface IWatchSessionRepository : IBatchRepository<UserWatchSessionModel>
{
    Task<bool> DeleteAllWatchSessionsAsync();
    Task<Dictionary<int, int>> GetCompletedWatchSessionsPerAnimeAsync(DataProviders provider);
    Task<List<int>> GetProviderAnimeIdsWithoutSessionAsync(DataProviders provider);
    Task<(int? WatchSessionId, int? ProviderAnimeId)> GetWatchSessionForWatchEntryAsync(int watchEntryId);

    Task<List<UserWatchSessionModel>> GetWatchSessionsForAnimeAsync(int animeId, DataProviders provider);

    Task<Dictionary<int, List<UserWatchSessionModel>>> GetWatchSessionsForAnimeAsync(List<int> animeIds,
        DataProviders provider);
}
