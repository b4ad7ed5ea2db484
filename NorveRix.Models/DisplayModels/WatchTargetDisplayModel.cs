using System.ComponentModel;
using NorveRix.Models.User.WatchHistory;

namespace NorveRix.Models.DisplayModels;

/// <summary>
///     A watch target as the settings show it: episodes and watch time per day of the week (Sunday first).
/// </summary>
public sealed class WatchTargetDisplayModel : INotifyPropertyChanged
{
    private const int DaysInWeek = 7;

    public WatchTargetDisplayModel()
    {
        // A change of any day's target is a change of the target.
        foreach (var value in DurationPerDay.Concat(EpisodesPerDay))
        {
            value.PropertyChanged += (_, _) => TargetChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    ///     The stored target's values count as saved.
    /// </summary>
    public WatchTargetDisplayModel(UserWatchTargetModel watchTarget) : this()
    {
        StartDate = watchTarget.StartDate;
        SingleDurationInSeconds = watchTarget.SingleDurationInSeconds;
        UseSingleTarget = watchTarget.UseSingleTarget;
        for (var day = 0; day < DaysInWeek; day++)
        {
            DurationPerDay[day].Value = watchTarget.DurationPerDay[day];
            EpisodesPerDay[day].Value = watchTarget.EpisodesPerDay[day];
            DurationPerDay[day].SetValue();
            EpisodesPerDay[day].SetValue();
        }
    }

    public List<WatchTargetValue> DurationPerDay { get; } =
        Enumerable.Range(0, DaysInWeek).Select(_ => new WatchTargetValue()).ToList();

    public List<WatchTargetValue> EpisodesPerDay { get; } =
        Enumerable.Range(0, DaysInWeek).Select(_ => new WatchTargetValue()).ToList();

    /// <summary>
    ///     The watch time target of every day while <see cref="UseSingleTarget" /> is set.
    /// </summary>
    public double SingleDurationInSeconds { get; set; }

    public DateTime StartDate { get; set; }

    /// <summary>
    ///     Set while one watch time target holds for every day instead of one per day.
    /// </summary>
    public bool UseSingleTarget { get; set; }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     Raised when the target of a day changes.
    /// </summary>
    public event EventHandler? TargetChanged;

    /// <summary>
    ///     Takes the start date, the mode and the targets of another watch target.
    /// </summary>
    public void UpdateModel(WatchTargetDisplayModel other)
    {
        StartDate = other.StartDate;
        SingleDurationInSeconds = other.SingleDurationInSeconds;
        UseSingleTarget = other.UseSingleTarget;
        for (var day = 0; day < DaysInWeek; day++)
        {
            DurationPerDay[day].Value = other.DurationPerDay[day].Value;
            EpisodesPerDay[day].Value = other.EpisodesPerDay[day].Value;
        }
    }
}
