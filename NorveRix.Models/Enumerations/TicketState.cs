namespace NorveRix.Models.Enumerations;

/// <summary>
///     Where an API or storage ticket stands.
/// </summary>
public enum TicketState
{
    Created,
    Queued,
    Processing,
    Completed,
    Failed
}
