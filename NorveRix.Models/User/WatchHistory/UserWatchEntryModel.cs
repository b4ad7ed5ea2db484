/*
 * Holds one episode from the user's own watch history: the AniDB anime, episode and episode type
 * it belongs to, the watched file's size and ed2k value, when it was watched, and whether it has
 * been synchronized with AniDB.
 */
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.User.WatchHistory;

/// <summary>
///     One watched episode.
/// </summary>
public sealed class UserWatchEntryModel : IProviderEntity
{
    /// <summary>
    ///     The episode type as the AniDB API numbers it.
    /// </summary>
    public int AnidbEpisodeType { get; set; }

    public int AnidbId { get; set; }

    public long DurationInSeconds { get; set; }

    public int Episode { get; set; }

    public string FileEd2K { get; set; } = string.Empty;

    public long FileSize { get; set; }

    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsPlaceholder { get; set; }

    public DateTime LastUpdate { get; set; }

    /// <summary>
    /// Fixed to User, unlike a session's settable provider, so every entry counts as the user's own
    /// data.
    /// </summary>
    public DataProviders Provider => DataProviders.User;

    public string? SynchronizationUid { get; set; }

    public bool SynchronizedWithAniDb { get; set; }

    public DateTime WatchDate { get; set; }

    public int? WatchSessionId { get; set; }

    public WatchStatus WatchStatus { get; set; }
}
