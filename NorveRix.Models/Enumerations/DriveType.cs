namespace NorveRix.Models.Enumerations;

/// <summary>
///     The kind of medium a drive is.
/// </summary>
public enum DriveType
{
    Unknown,
    Unspecified,
    Spinning,
    SolidState,
    Nvme,
    RemappableMemory,
    Storage_Space
}
