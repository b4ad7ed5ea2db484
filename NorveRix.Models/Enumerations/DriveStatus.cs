namespace NorveRix.Models.Enumerations;

/// <summary>
///     Whether a drive can be used.
/// </summary>
public enum DriveStatus
{
    Error,
    Empty,
    Ready
}
