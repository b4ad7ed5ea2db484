using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.ApiRequests.Payloads;

/// <summary>
///     Asks the Misaka Network for one anime of a provider.
/// </summary>
public sealed class MisakaNetworkAnimePayload : ApiPayloadBase
{
    public MisakaNetworkAnimePayload(DataProviders provider, int animeId, bool ignoreCache,
        Func<IApiPayload, Task<bool>> requestMethod) : base(requestMethod)
    {
        Provider = provider;
        AnimeId = animeId;
        IgnoreCache = ignoreCache;
    }

    public int AnimeId { get; }

    /// <summary>
    ///     Asks the server to fetch the anime afresh rather than answer from its cache.
    /// </summary>
    public bool IgnoreCache { get; }

    public DataProviders Provider { get; }
}
