/*
 * Holds one AniDB UDP reply: its message text, return code and a success flag.
 */
using NorveRix.Models.Enumerations;

namespace NorveRix.Management.Assistants.Anidb;

public struct ApiResponse
{
    public string Message { get; set; }
    public AnidbUdpReturnCode Code { get; set; }
    public bool IsSuccess { get; set; }
}
