using System.ComponentModel;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.User.WatchHistory;

/// <summary>
///     One run of watching an anime, from a start episode to an end episode.
/// </summary>
public sealed class UserWatchSessionModel : IProviderEntity, INotifyPropertyChanged
{
    public int? CurrentEpisode { get; set; }

    /// <summary>
    ///     The session's episodes, e.g. "1 - 12"; "?" for an end not known yet.
    /// </summary>
    public string DisplayEpisodes => $"{StartEpisode?.ToString() ?? "?"} - {EndEpisode?.ToString() ?? "?"}";

    public DateTime? EndDate { get; set; }

    public int? EndEpisode { get; set; }

    public int Id { get; set; }

    public bool IsCurrentSession { get; set; }

    public DateTime? IsDeleted { get; set; }

    /// <summary>
    ///     Set on a session that was made here and is not stored yet.
    /// </summary>
    public bool IsNewSession { get; set; }

    public bool IsPlaceholder { get; set; }

    public DateTime LastUpdate { get; set; }

    public string LastUpdateDisplay => LastUpdate.ToMimetoStandardDateTime();

    public DataProviders Provider { get; set; }

    public string ProviderEpisodeType { get; set; } = string.Empty;

    public string SessionName { get; set; } = string.Empty;

    public DateTime? StartDate { get; set; }

    public int? StartEpisode { get; set; }

    /// <summary>
    ///     Tells sessions apart before the database has given them an Id.
    /// </summary>
    public Guid UniqueCreationIdentifier { get; set; } = Guid.NewGuid();

    public int UserDataId { get; set; }

    public string WatchDates => $"{StartDate.ToMimetoStandardDate()} - {EndDate.ToMimetoStandardDate()}";

    public WatchStatus WatchStatus { get; set; }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     Raised when the user asks to rename the session.
    /// </summary>
    public event EventHandler? RenameRequested;

    public void RequestRename()
    {
        RenameRequested?.Invoke(this, EventArgs.Empty);
    }
}
