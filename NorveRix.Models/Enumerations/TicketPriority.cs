namespace NorveRix.Models.Enumerations;

/// <summary>
///     How urgent a ticket is, from most to least urgent.
/// </summary>
public enum TicketPriority
{
    Instant,
    Immediate,
    UserInteraction,
    High,
    Medium,
    Normal,
    Low,
    Background
}
