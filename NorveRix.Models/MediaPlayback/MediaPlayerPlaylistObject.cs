namespace NorveRix.Models.MediaPlayback;

/// <summary>
///     A file in the playlist of the media player, at the position the player reported it.
/// </summary>
public sealed class MediaPlayerPlaylistObject
{
    public string FilePath { get; init; } = string.Empty;

    /// <summary>
    ///     Zero-based position in the player's playlist.
    /// </summary>
    public int Location { get; init; }
}
