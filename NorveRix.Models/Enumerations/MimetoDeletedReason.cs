namespace NorveRix.Models.Enumerations;

/// <summary>
///     Why a file is moved to the MimetoDeleted folder; each reason is the name of its sub folder there.
/// </summary>
public static class MimetoDeletedReason
{
    public const string Blacklisted = "Blacklisted";
    public const string DropZone = "DropZone";
}
