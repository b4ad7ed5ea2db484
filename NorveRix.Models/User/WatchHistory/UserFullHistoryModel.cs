using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.User.WatchHistory;

/// <summary>
///     The whole watch history, per week key and per day of the week (Sunday first).
/// </summary>
public sealed class UserFullHistoryModel : IDatabaseEntity
{
    public int Id { get; set; }

    public DateTime? LastRebuild { get; set; }

    public Dictionary<string, long[]> WatchHistoryDuration { get; set; } = [];

    public Dictionary<string, int[]> WatchHistoryEpisodes { get; set; } = [];

    /// <summary>
    ///     Counts the history again from all watch entries, under their week keys ("2024_03"), reporting the number of
    ///     entries done after each one.
    /// </summary>
    public void RebuildModel(List<UserWatchEntryModel> watchEntries, Action<int> progress)
    {
        WatchHistoryDuration = [];
        WatchHistoryEpisodes = [];
        var processedEntries = 0;
        foreach (var entry in watchEntries)
        {
            var (year, week) = entry.WatchDate.GetYearAndWeek();
            var key = $"{year}_{week:00}";
            if (!WatchHistoryEpisodes.TryGetValue(key, out var episodes))
            {
                episodes = new int[7];
                WatchHistoryEpisodes.Add(key, episodes);
                WatchHistoryDuration.Add(key, new long[7]);
            }

            var day = (int)entry.WatchDate.DayOfWeek;
            episodes[day]++;
            WatchHistoryDuration[key][day] += entry.DurationInSeconds;
            processedEntries++;
            progress(processedEntries);
        }

        LastRebuild = DateTime.Now;
    }
}
