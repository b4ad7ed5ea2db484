namespace NorveRix.Models.Enumerations;

/// <summary>
///     What happened to a path in a watched root.
/// </summary>
public enum FileSystemAction
{
    Create,
    Rename
}
