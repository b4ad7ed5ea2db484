namespace NorveRix.Models.Enumerations;

/// <summary>
///     What the import flow is asked to do with a file.
/// </summary>
public enum FileOperation
{
    RootScan,
    Import,
    Copy,
    Update,
    Restore,
    Delete,
    Blacklist,
    AddOrUpdateForced
}
