using NorveRix.Models.Anidb;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.ApiRequests.Payloads;

/// <summary>
///     Asks AniDB for the episode and files of a file, by ED2K hash and size.
/// </summary>
public sealed class AnidbFileRetrievalPayload : ApiPayloadBase
{
    public AnidbFileRetrievalPayload(string ed2K, long size, Func<IApiPayload, Task<bool>> requestMethod)
        : base(requestMethod)
    {
        Ed2K = ed2K;
        Size = size;
    }

    public string Ed2K { get; }

    /// <summary>
    ///     The episode AniDB answered with; null until it did.
    /// </summary>
    public AnidbEpisode? Episode { get; set; }

    public long Size { get; }
}
