/*
 * Immutable value pairing a file's ed2k hash and size with the state and priority to send, all
 * fixed at construction.
 */
using NorveRix.Models.Enumerations;

namespace NorveRix.Management.Assistants.Anidb;

public struct PushbackRequest
{
    public PushbackRequest(string ed2K, long size, AnidbUdpFileState state, TicketPriority priority)
    {
        Ed2K = ed2K;
        Size = size;
        State = state;
        Priority = priority;
    }

    public string Ed2K { get; }
    public long Size { get; }
    public AnidbUdpFileState State { get; }
    public TicketPriority Priority { get; }
}
