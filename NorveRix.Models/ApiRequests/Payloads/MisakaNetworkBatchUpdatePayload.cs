using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.ApiRequests.Payloads;

/// <summary>
///     Asks the Misaka Network for the entries with the given ids.
/// </summary>
public sealed class MisakaNetworkBatchUpdatePayload<T> : ApiPayloadBase
{
    public MisakaNetworkBatchUpdatePayload(DataProviders provider, List<int> idsToUpdate,
        Func<IApiPayload, Task<bool>> requestMethod) : base(requestMethod)
    {
        Provider = provider;
        IdsToUpdate = idsToUpdate;
    }

    public MisakaNetworkBatchUpdatePayload(DataProviders provider, DataTypes dataType, List<int> idsToUpdate,
        Func<IApiPayload, Task<bool>> requestMethod) : this(provider, idsToUpdate, requestMethod)
    {
        DataType = dataType;
    }

    /// <summary>
    ///     The kind of entry, for requests that cover several kinds (images).
    /// </summary>
    public DataTypes? DataType { get; }

    public List<int> IdsToUpdate { get; }

    public DataProviders Provider { get; }

    /// <summary>
    ///     The entries the server answered with.
    /// </summary>
    public List<T> UpdatedEntries { get; } = [];
}
