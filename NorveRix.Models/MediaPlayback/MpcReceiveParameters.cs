namespace NorveRix.Models.MediaPlayback;

/// <summary>
///     The values of a message from MPC-HC; each message fills the ones it is about.
/// </summary>
public sealed class MpcReceiveParameters
{
    public bool Connected { get; set; }

    /// <summary>
    ///     Length of the file in milliseconds.
    /// </summary>
    public string? Duration { get; set; }

    public string? File { get; set; }

    public bool IsFullscreen { get; set; }

    public List<string>? Playlist { get; set; }

    /// <summary>
    ///     Playback position in milliseconds.
    /// </summary>
    public string? Position { get; set; }

    public string? State { get; set; }

    public string? Version { get; set; }
}
