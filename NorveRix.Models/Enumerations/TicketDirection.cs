namespace NorveRix.Models.Enumerations;

/// <summary>
///     Whether a ticket fetches data from a service or sends data to it.
/// </summary>
public enum TicketDirection
{
    Pull,
    Push
}
