/*
 * Declares a reference-counted cache of WatchEntryDisplayModel. It can fetch the current week, the
 * week around a date, or all entries, and can delete or mark an entry by history id. It also gives
 * the oldest entry date, which is nullable.
 */
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.User.WatchHistory;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Management.Interfaces.Caches;

public interface IWatchEntryCache : IReferenceCountingCache<WatchEntryDisplayModel>
{
    Task<bool> DeleteWatchEntryAsync(int historyId);
    Task<List<UserWatchEntryModel>> GetAllEntriesAsync();
    Task<DateTime?> GetOldestWatchEntryDateAsync();
    Task<List<WatchEntryDisplayModel>> GetWatchEntriesForCurrentWeekAsync();
    Task<List<WatchEntryDisplayModel>> GetWeekOfWatchEntriesForDateAsync(DateTime date);
    /// <summary>
    /// The only synchronous member here; it receives an IWatchManager rather than ids or dates.
    /// </summary>
    void InjectEntries(IWatchManager watchManager);
    Task MarkWatchEntryAsPushedToAnidbAsync(int historyId);
}
