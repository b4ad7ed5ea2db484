/*
 * Stores UserWatchEntryModel records in batches. It finds the oldest entry date as a nullable
 * DateTime and the entry ids within a date range.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Models.User.WatchHistory;

namespace NorveRix.Repository.Interfaces.WatchHistory;

public interface IWatchEntryRepository : IBatchRepository<UserWatchEntryModel>
{
    Task<DateTime?> GetOldestWatchEntryDateAsync();
    Task<List<int>> GetWatchIdsForADateRangeAsync(DateTime startDate, DateTime endDate);
}
