namespace NorveRix.Models.Anidb;

/// <summary>
///     What AniDB knows of one file of an episode.
/// </summary>
public sealed class AnidbFileDetails
{
    public string AudioLanguage { get; set; } = string.Empty;

    public string Ed2K { get; set; } = string.Empty;

    /// <summary>
    ///     Length of the file in seconds.
    /// </summary>
    public int FileLength { get; set; }

    public string FileSource { get; set; } = string.Empty;

    public DateTime MyListDate { get; set; }

    public int? MyListId { get; set; }

    public string Resolution { get; set; } = string.Empty;

    public long Size { get; set; }

    public string SubgroupName { get; set; } = string.Empty;
}
