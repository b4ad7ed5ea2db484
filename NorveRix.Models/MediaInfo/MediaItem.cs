namespace NorveRix.Models.MediaInfo;

/// <summary>
///     The media information read from a file.
/// </summary>
public sealed class MediaItem
{
}
