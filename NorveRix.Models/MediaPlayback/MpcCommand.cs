namespace NorveRix.Models.MediaPlayback;

/// <summary>
///     A command sent to MPC-HC over its TCP connection, as one JSON object.
/// </summary>
public sealed class MpcCommand
{
    public string Command { get; init; } = string.Empty;

    public int Index { get; init; }

    public string Parameters { get; init; } = string.Empty;

    public int TargetIndex { get; init; }
}
