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
}
