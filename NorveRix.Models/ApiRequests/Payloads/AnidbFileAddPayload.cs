using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.ApiRequests.Payloads;

/// <summary>
///     Adds a file, by ED2K hash and size, to the user's AniDB list, or edits its entry there.
/// </summary>
public sealed class AnidbFileAddPayload : ApiPayloadBase
{
    public AnidbFileAddPayload(string ed2K, long size, bool? edit, AnidbUdpFileState state, bool? watched,
        DateTime? watchDate, Func<IApiPayload, Task<bool>> requestMethod) : base(requestMethod)
    {
        Ed2K = ed2K;
        Size = size;
        Edit = edit;
        State = state;
        Watched = watched;
        WatchDate = watchDate;
    }

    /// <summary>
    ///     Whether an existing list entry is edited instead of a new one added; null leaves it to AniDB.
    /// </summary>
    public bool? Edit { get; }

    public string Ed2K { get; }

    public long Size { get; }

    public AnidbUdpFileState State { get; }

    public DateTime? WatchDate { get; }

    public bool? Watched { get; }
}
