using System.ComponentModel;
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

    public WatchHistoryContextMenu ContextMenu { get; }

    public int Episode { get; }

    public int Id => WatchEntry.Id;

    /// <summary>
    ///     Set when no mapping gave the entry a title and episode of the display provider.
    /// </summary>
    public bool MappingNotFound { get; init; }

    public bool SynchronizedToAnidb { get; set; }

    public DateTime WatchDate { get; set; }

    public UserWatchEntryModel WatchEntry { get; }

    public event PropertyChangedEventHandler? PropertyChanged;
}
