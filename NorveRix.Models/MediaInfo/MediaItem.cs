using MediaInfo;

namespace NorveRix.Models.MediaInfo;

/// <summary>
///     The media information read from a file.
/// </summary>
public sealed class MediaItem
{
    public MediaItem()
    {
    }

    public MediaItem(MediaInfoWrapper mediaInfo)
    {
        Duration = mediaInfo.Duration;
        Format = mediaInfo.Format;
    }

    /// <summary>
    ///     Length of the media in milliseconds; 0 when unknown.
    /// </summary>
    public int Duration { get; set; }

    /// <summary>
    ///     The container or subtitle format, for example Matroska; empty when not recognised.
    /// </summary>
    public string Format { get; set; } = string.Empty;
}
