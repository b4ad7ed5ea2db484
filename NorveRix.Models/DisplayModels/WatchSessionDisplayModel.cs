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
        WatchSessions.CollectionChanged += (_, e) => RelayRenameRequests(e.NewItems?.OfType<UserWatchSessionModel>() ?? []);
        RelayRenameRequests(WatchSessions);
    }

    public int Id { get; }

    public ObservableCollection<UserWatchSessionModel> WatchSessions { get; }

    /// <summary>
    ///     Raised with the session the user asks to rename.
    /// </summary>
    public event EventHandler<UserWatchSessionModel>? SessionRenameRequest;

    /// <summary>
    ///     The session the user is in; null when there is none.
    /// </summary>
    public UserWatchSessionModel? GetCurrentSession()
    {
        return WatchSessions.FirstOrDefault(x => x.IsCurrentSession);
    }

    private void RelayRenameRequests(IEnumerable<UserWatchSessionModel> sessions)
    {
        foreach (var session in sessions)
        {
            session.RenameRequested -= SessionOnRenameRequested;
            session.RenameRequested += SessionOnRenameRequested;
        }
    }

    private void SessionOnRenameRequested(object? sender, EventArgs e)
    {
        SessionRenameRequest?.Invoke(this, (UserWatchSessionModel)sender!);
    }
}
