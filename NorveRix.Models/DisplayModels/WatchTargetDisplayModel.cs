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
    }

    public WatchTargetDisplayModel(UserWatchTargetModel watchTarget)
    {
        StartDate = watchTarget.StartDate;
        for (var day = 0; day < DaysInWeek; day++)
        {
            DurationPerDay[day].Value = watchTarget.DurationPerDay[day];
            EpisodesPerDay[day].Value = watchTarget.EpisodesPerDay[day];
        }
    }

    public List<WatchTargetValue> DurationPerDay { get; } =
        Enumerable.Range(0, DaysInWeek).Select(_ => new WatchTargetValue()).ToList();

    public List<WatchTargetValue> EpisodesPerDay { get; } =
        Enumerable.Range(0, DaysInWeek).Select(_ => new WatchTargetValue()).ToList();

    public DateTime StartDate { get; set; }

    public event PropertyChangedEventHandler? PropertyChanged;
}
