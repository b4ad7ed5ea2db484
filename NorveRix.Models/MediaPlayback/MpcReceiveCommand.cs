namespace NorveRix.Models.MediaPlayback;

/// <summary>
///     A message MPC-HC sends over its TCP connection, as one JSON object.
/// </summary>
public sealed class MpcReceiveCommand
{
    /// <summary>
    ///     The message name, such as "Player.Position".
    /// </summary>
    public string Command { get; set; } = string.Empty;

    public MpcReceiveParameters? Parameters { get; set; }
}
