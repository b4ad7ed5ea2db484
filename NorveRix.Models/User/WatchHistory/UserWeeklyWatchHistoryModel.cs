using VaraniumSharp.Interfaces.Caching;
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

    public int Id { get; set; }

    public bool IsPlaceholder { get; set; }

    public DateTime LastUpdate { get; set; }

    public DataProviders Provider => DataProviders.User;

    public int Week { get; set; }

    public int Year { get; set; }
}
