namespace NorveRix.Models.Enumerations;

/// <summary>
///     What a search index is doing.
/// </summary>
public enum IndexStatus
{
    Building,
    Optimizing,
    Searching,
    Idle,
    Adding
}
