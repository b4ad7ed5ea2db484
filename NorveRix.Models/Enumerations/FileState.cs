namespace NorveRix.Models.Enumerations;

/// <summary>
///     How much of an anime the collection holds.
/// </summary>
public enum FileState
{
    Complete,
    Incomplete,
    Missing,
    NoCollectionSettings
}
