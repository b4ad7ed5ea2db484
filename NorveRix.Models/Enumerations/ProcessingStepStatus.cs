namespace NorveRix.Models.Enumerations;

/// <summary>
///     Where a step of the import flow stands, and through the current step, where a ticket stands.
/// </summary>
public enum ProcessingStepStatus
{
    Waiting,
    InProgress,
    Feedback,
    Failed,
    Success,
    Skip,
    Superseded
}
