using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.ApiRequests.Payloads;

/// <summary>
///     Asks the Misaka Network for the ids of the entries updated since a date.
/// </summary>
public sealed class MisakaNetworkBatchIdsToUpdatePayload : ApiPayloadBase
{
    public MisakaNetworkBatchIdsToUpdatePayload(DataProviders provider, DateTime lastUpdate,
        Func<IApiPayload, Task<bool>> requestMethod) : base(requestMethod)
    {
        Provider = provider;
        LastUpdate = lastUpdate;
    }

    public MisakaNetworkBatchIdsToUpdatePayload(DataProviders provider, DataTypes dataType, DateTime lastUpdate,
        Func<IApiPayload, Task<bool>> requestMethod) : this(provider, lastUpdate, requestMethod)
    {
        DataType = dataType;
    }

    /// <summary>
    ///     The kind of entry, for requests that cover several kinds (images).
    /// </summary>
    public DataTypes? DataType { get; }

    /// <summary>
    ///     The ids the server answered with; null until it did.
    /// </summary>
    public List<int>? IdsToUpdate { get; set; }

    public DateTime LastUpdate { get; }

    public DataProviders Provider { get; }
}
