/*
 * Declares a reference-counted cache of watch sessions with bulk deletion and per-anime queries.
 * Lookup by watch entry id returns a tuple in which both the session and its id may be null.
 */
using NorveRix.Models.DisplayModels;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Management.Interfaces.Caches;

public interface IWatchSessionCache : IReferenceCountingCache<WatchSessionDisplayModel>
{
    Task DeleteAllSessionsAsync();
    Task<List<int>> GetAnimeIdsWithoutWatchSessionAsync();
    Task<Dictionary<int, int>> GetCompletedWatchSessionsPerAnimeAsync();
    Task<(WatchSessionDisplayModel? watchSession, int? watchSessionId)> GetWatchSessionByWatchEntryIdAsync(int watchEntryId);
}
