namespace NorveRix.Models.Enumerations;

/// <summary>
///     What a storage root is used for.
/// </summary>
public enum RootType
{
    Unknown,
    Primary,
    Secondary,
    CurrentlyCollecting,
    DropZone
}
