using MisakaNetwork.TransferModels.Unified;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.ApiRequests.Payloads;

/// <summary>
///     Asks the Misaka Network for the image of one entry.
/// </summary>
public sealed class MisakaNetworkImagePayload : ApiPayloadBase
{
    public MisakaNetworkImagePayload(int entryId, DataProviders provider, DataTypes dataType,
        Func<IApiPayload, Task<bool>> requestMethod) : base(requestMethod)
    {
        EntryId = entryId;
        Provider = provider;
        DataType = dataType;
    }

    public DataTypes DataType { get; }

    public int EntryId { get; }

    /// <summary>
    ///     The image the server answered with; null until it did.
    /// </summary>
    public UnifiedImage? Image { get; set; }

    public DataProviders Provider { get; }
}
