using NorveRix.Models.Interfaces;

namespace NorveRix.Models.ApiRequests.Payloads;

/// <summary>
///     Casts the user's vote for an AniDB entry.
/// </summary>
public sealed class AnidbVotePayload : ApiPayloadBase
{
    public AnidbVotePayload(int entryId, int vote, Func<IApiPayload, Task<bool>> requestMethod) : base(requestMethod)
    {
        EntryId = entryId;
        Vote = vote;
    }

    public int EntryId { get; }

    public int Vote { get; }
}
