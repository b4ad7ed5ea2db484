/*
 * Stores UserWeeklyWatchHistoryModel records in batches and UserFullHistoryModel records through
 * separate methods. It finds a weekly record id by year and week number.
 */
using System.Threading.Tasks;
using NorveRix.Models.User.WatchHistory;

namespace NorveRix.Repository.Interfaces.WatchHistory;

public interface IWatchHistoryRepository : IBatchRepository<UserWeeklyWatchHistoryModel>
{
    Task<bool> AddOrUpdateFullModelAsync(UserFullHistoryModel model);
    Task<int?> GetFirstFullHistoryIdAsync();
    Task<UserFullHistoryModel> GetFullModelAsync(int id);
    Task<int?> GetIdForWeekAsync(int year, int week);
}
