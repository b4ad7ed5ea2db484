namespace NorveRix.Models.Enumerations;

/// <summary>
///     Whether a storage root can be reached and worked on.
/// </summary>
public enum RootStatus
{
    Unknown,
    Online,
    Offline,
    Local,
    Protected,
    Ok,
    Empty
}
