/*
 * Describes one queued request to an outside service: the item, which service, its priority and
 * direction. The work itself belongs to the payload: processing the ticket runs the payload and
 * reports its success flag.
 */
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;
using NorveRix.Models.Shared;

namespace NorveRix.Models.ApiRequests;

/// <summary>
///     A request to an outside service, run by executing its payload.
/// </summary>
public sealed class ApiTicket : TicketBase
{
    public ApiTicket(DataTypes dataType, DataProviders provider, int itemId, ApiToAccess api,
        TicketPriority ticketPriority, TicketDirection direction, string itemDescription, IApiPayload payload)
        : base(dataType, provider, itemDescription)
    {
        ItemId = itemId;
        Api = api;
        TicketPriority = ticketPriority;
        Direction = direction;
        Payload = payload;
    }

    public ApiToAccess Api { get; }

    public TicketDirection Direction { get; }

    public int ItemId { get; }

    public IApiPayload Payload { get; }

    public TicketPriority TicketPriority { get; }

    /// <summary>
    /// The ticket's result is exactly what the payload's request method returns; the ticket adds no
    /// handling of its own.
    /// </summary>
    protected override Task<bool> ProcessAsync()
    {
        return Payload.ExecuteAsync();
    }
}
