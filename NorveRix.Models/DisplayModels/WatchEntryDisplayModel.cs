using System.ComponentModel;
using System.Globalization;
using NorveRix.Models.ContextMenu;
using NorveRix.Models.User.WatchHistory;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Models.DisplayModels;

/// <summary>
///     A watched episode as the views show it, under the title and episode number of the display provider.
/// </summary>
public sealed class WatchEntryDisplayModel : ICacheEntry, INotifyPropertyChanged
{
    public WatchEntryDisplayModel(UserWatchEntryModel watchEntry, WatchHistoryContextMenu contextMenu, string animeTitle,
        int episode)
    {
        WatchEntry = watchEntry;
        ContextMenu = contextMenu;
        AnimeTitle = animeTitle;
        Episode = episode;
        WatchDate = watchEntry.WatchDate;
        SynchronizedToAnidb = watchEntry.SynchronizedWithAniDb;
    }

    public string AnimeTitle { get; }

    /// <summary>
    ///     How long the episode watched runs, as hours:minutes:seconds.
    /// </summary>
    public string Duration =>
        $"{WatchEntry.DurationInSeconds / 3600:00}:{WatchEntry.DurationInSeconds % 3600 / 60:00}:{WatchEntry.DurationInSeconds % 60:00}";

    public WatchHistoryContextMenu ContextMenu { get; }

    public int Episode { get; }

    public int Id => WatchEntry.Id;

    /// <summary>
    ///     Set when no mapping gave the entry a title and episode of the display provider.
    /// </summary>
    public bool MappingNotFound { get; init; }

    public bool SynchronizedToAnidb { get; set; }

    public DateTime WatchDate { get; set; }

    public string WatchDay => WatchDate.DayOfWeek.ToString();

    public UserWatchEntryModel WatchEntry { get; }

    public string WatchTime => WatchDate.ToString("HH:mm", CultureInfo.InvariantCulture);

    public event PropertyChangedEventHandler? PropertyChanged;
}
