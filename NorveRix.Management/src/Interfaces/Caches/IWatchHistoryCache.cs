/*
 * Declares a reference-counted cache of weekly watch history looked up by year and week number. It
 * also reads and saves the full history model.
 */
using NorveRix.Models.User.WatchHistory;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Management.Interfaces.Caches;

public interface IWatchHistoryCache : IReferenceCountingCache<UserWeeklyWatchHistoryModel>
{
    Task<UserFullHistoryModel> GetFullHistoryAsync();
    Task<UserWeeklyWatchHistoryModel> GetWatchHistoryForWeekAsync(int year, int week);
    Task<bool> SaveFullHistoryAsync(UserFullHistoryModel model);
}
