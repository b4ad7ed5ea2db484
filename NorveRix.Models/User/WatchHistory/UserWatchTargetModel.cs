using NorveRix.Models.DisplayModels;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.User.WatchHistory;

/// <summary>
///     A watch target that holds from its start date to its end date: episodes and watch time per day of the week
///     (Sunday first), null for a day without a target.
/// </summary>
public sealed class UserWatchTargetModel : IDatabaseEntity
{
    public double?[] DurationPerDay { get; set; } = new double?[7];

    /// <summary>
    ///     A target without an end holds until DateTime.MaxValue.
    /// </summary>
    public DateTime EndDate { get; set; } = DateTime.MaxValue;

    public double?[] EpisodesPerDay { get; set; } = new double?[7];

    public int Id { get; set; }

    public double SingleDurationInSeconds { get; set; }

    public DateTime StartDate { get; set; }

    public bool UseSingleTarget { get; set; }

    /// <summary>
    ///     Takes the start date, the mode and the targets the settings show.
    /// </summary>
    public void UpdateModel(WatchTargetDisplayModel watchTarget)
    {
        StartDate = watchTarget.StartDate;
        SingleDurationInSeconds = watchTarget.SingleDurationInSeconds;
        UseSingleTarget = watchTarget.UseSingleTarget;
        DurationPerDay = watchTarget.DurationPerDay.Select(x => x.Value).ToArray();
        EpisodesPerDay = watchTarget.EpisodesPerDay.Select(x => x.Value).ToArray();
    }
}
