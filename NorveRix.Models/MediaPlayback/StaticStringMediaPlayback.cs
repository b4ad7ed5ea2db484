namespace NorveRix.Models.MediaPlayback;

/// <summary>
///     Texts and addresses used by media playback.
/// </summary>
public static class StaticStringMediaPlayback
{
    /// <summary>
    ///     Address of a media player on this computer.
    /// </summary>
    public const string LocalIp = "127.0.0.1";

    public const string Pause = "Pause";

    public const string Play = "Play";
}
