using NorveRix.Models.Enumerations;

namespace NorveRix.Management.Managers.Api;

/// <summary>
///     Specifies information for the <see cref="MisakaNetworkRequestDataMap" /> class
/// </summary>
[AttributeUsage(validOn: AttributeTargets.Method)]
internal sealed class MisakaNetworkRequestAttribute : Attribute
{
    /// <summary>
    ///     Specifies information for the <see cref="MisakaNetworkRequestDataMap" /> class
    /// </summary>
    /// <param name="requestType">Specifies the Misaka Network request type</param>
    /// <param name="direction">Specifies the ticket direction</param>
    public MisakaNetworkRequestAttribute(MisakaNetworkRequestType requestType, TicketDirection direction)
    {
        // Both values are fixed at construction and exposed read-only, so whatever reads this
        // attribute off a method always sees the type and direction given in the attribute
        // declaration.
        Direction = direction;
        RequestType = requestType;
    }

    public TicketDirection Direction { get; }
    public MisakaNetworkRequestType RequestType { get; }
}
