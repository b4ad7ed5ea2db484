using VaraniumSharp.Interfaces.Caching;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.User.WatchHistory;

/// <summary>
///     What was watched in one week, per day of the week (Sunday first).
/// </summary>
public sealed class UserWeeklyWatchHistoryModel : IProviderEntity, ICacheEntry
{
    public long[] DailyDuration { get; set; } = new long[7];

    public int[] DailyEpisodes { get; set; } = new int[7];

    /// <summary>
    ///     The watch time target per day, 0 for a day without one.
    /// </summary>
    public decimal[] DurationTarget { get; set; } = new decimal[7];

    /// <summary>
    ///     The episode target per day, 0 for a day without one.
    /// </summary>
    public decimal[] EpisodeTarget { get; set; } = new decimal[7];

    public int Id { get; set; }

    public bool IsPlaceholder { get; set; }

    public DateTime LastUpdate { get; set; }

    public DataProviders Provider => DataProviders.User;

    public int Week { get; set; }

    public int Year { get; set; }

    /// <summary>
    ///     Takes the week's counts from the full history (none when it holds no such week) and the target for the week.
    /// </summary>
    public void RebuildModel(int year, int week, UserFullHistoryModel fullHistory, WatchTargetDisplayModel target)
    {
        Year = year;
        Week = week;
        var key = $"{year}_{week:00}";
        DailyEpisodes = fullHistory.WatchHistoryEpisodes.TryGetValue(key, out var episodes) ? [.. episodes] : new int[7];
        DailyDuration = fullHistory.WatchHistoryDuration.TryGetValue(key, out var duration) ? [.. duration] : new long[7];
        for (var day = 0; day < 7; day++)
        {
            EpisodeTarget[day] = (decimal)(target.EpisodesPerDay[day].Value ?? 0);
            DurationTarget[day] = (decimal)(target.DurationPerDay[day].Value ?? 0);
        }
    }
}
