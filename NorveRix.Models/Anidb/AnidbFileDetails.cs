namespace NorveRix.Models.Anidb;

/// <summary>
///     What AniDB knows of one file of an episode.
/// </summary>
public sealed class AnidbFileDetails
{
    public string AudioLanguage { get; set; } = string.Empty;

    public string Crc { get; set; } = string.Empty;

    public string Ed2K { get; set; } = string.Empty;

    /// <summary>
    ///     The file's type as AniDB names it (mkv, mp4, ...), used as its extension.
    /// </summary>
    public string Extension { get; set; } = string.Empty;

    /// <summary>
    ///     Length of the file in seconds.
    /// </summary>
    public int FileLength { get; set; }

    public string FileSource { get; set; } = string.Empty;

    /// <summary>
    ///     The release version of the file (v1 to v5).
    /// </summary>
    public string FileVersion { get; set; } = string.Empty;

    public DateTime MyListDate { get; set; }

    public int? MyListId { get; set; }

    public string Resolution { get; set; } = string.Empty;

    public long Size { get; set; }

    public string SubgroupName { get; set; } = string.Empty;
}
