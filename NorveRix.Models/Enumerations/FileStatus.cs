namespace NorveRix.Models.Enumerations;

/// <summary>
///     Where a file stands against the collection.
/// </summary>
public enum FileStatus
{
    NotAssigned,
    Pending,
    Excluded,
    Ignored,
    OutOfScope,
    Queued
}
