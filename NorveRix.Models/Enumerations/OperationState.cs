namespace NorveRix.Models.Enumerations;

/// <summary>
///     The kind of an entry in a ticket's log.
/// </summary>
public enum OperationState
{
    Debug,
    Information,
    Warning,
    InProgress,
    Ok,
    Success,
    Skip,
    Failed,
    Error
}
