/*
 * Pairs a provider with the entries to send; running it hands the whole payload to the request
 * method given at construction.
 */
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.ApiRequests.Payloads;

/// <summary>
///     Sends entries to the Misaka Network.
/// </summary>
public sealed class MisakaNetworkBatchPushPayload<T> : ApiPayloadBase
{
    public MisakaNetworkBatchPushPayload(DataProviders provider, List<T> entriesToPush,
        Func<IApiPayload, Task<bool>> requestMethod) : base(requestMethod)
    {
        Provider = provider;
        EntriesToPush = entriesToPush;
    }

    /// <summary>
    /// The list passed in is stored as is, not copied, so the caller's later changes show up here.
    /// </summary>
    public List<T> EntriesToPush { get; }

    public DataProviders Provider { get; }
}
