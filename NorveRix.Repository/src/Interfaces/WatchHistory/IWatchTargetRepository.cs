/*
 * Stores UserWatchTargetModel records and finds either the target for the week that contains a
 * given date or the target with an exact start date.
 */
using System;
using System.Threading.Tasks;
using NorveRix.Models.User.WatchHistory;

namespace NorveRix.Repository.Interfaces.WatchHistory;

public interface IWatchTargetRepository: IRepository<UserWatchTargetModel>
{
    Task<UserWatchTargetModel> GetWatchTargetForAWeekAsync(DateTime dateInWeek);
    Task<UserWatchTargetModel> GetWatchTargetWithSpecificStartDateAsync(DateTime startDate);
}
