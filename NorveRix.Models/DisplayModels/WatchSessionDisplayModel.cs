using System.Collections.ObjectModel;
using NorveRix.Models.User.WatchHistory;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Models.DisplayModels;

/// <summary>
///     The watch sessions of one anime, under the anime's id.
/// </summary>
public sealed class WatchSessionDisplayModel : ICacheEntry
{
    public WatchSessionDisplayModel(int animeId, IEnumerable<UserWatchSessionModel> watchSessions)
    {
        Id = animeId;
        WatchSessions = new ObservableCollection<UserWatchSessionModel>(watchSessions);
        // A session's rename request is raised here, for the sessions listed now and those added later.
        WatchSessions.ToList().ForEach(x => x.RenameRequested += OnRenameRequested);
        WatchSessions.CollectionChanged += (_, e) => e.NewItems?.Cast<UserWatchSessionModel>().ToList().ForEach(x => x.RenameRequested += OnRenameRequested);
    }

    public int Id { get; }

    public ObservableCollection<UserWatchSessionModel> WatchSessions { get; }

    /// <summary>
    ///     Raised with the session the user asks to rename.
    /// </summary>
    public event EventHandler<UserWatchSessionModel>? SessionRenameRequest;

    private void OnRenameRequested(object? sender, EventArgs e) => SessionRenameRequest?.Invoke(this, (UserWatchSessionModel)sender!);

    /// <summary>
    ///     The session the user is in; null when there is none.
    /// </summary>
    public UserWatchSessionModel? GetCurrentSession()
    {
        return WatchSessions.FirstOrDefault(x => x.IsCurrentSession);
    }
}
