namespace NorveRix.Models.Enumerations;

/// <summary>
///     Where the user stands with an anime, a session or a file being played.
/// </summary>
public enum WatchStatus
{
    Unknown,
    Watching,
    Completed,
    Pause,
    Dropped,
    Watch_Later,
    Plan_Watching,
    Rewatching,
    InProgress,
    Collected,
    NotCollected
}
