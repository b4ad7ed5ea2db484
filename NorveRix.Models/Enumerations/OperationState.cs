namespace NorveRix.Models.Enumerations;

/// <summary>
///     The kind of an entry in a ticket's log.
/// </summary>
public enum OperationState
{
    Debug,
    Information,
    Warning,
    NotStarted,
    InProgress,
    Running,
    Ok,
    Success,
    Complete,
    Skip,
    Failed,
    Error,
    Faulted
}
