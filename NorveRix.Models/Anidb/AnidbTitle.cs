namespace NorveRix.Models.Anidb;

/// <summary>
///     One title of an AniDB anime, with its language and kind.
/// </summary>
public sealed class AnidbTitle
{
    public DateTime? IsDeleted { get; set; }

    public string Language { get; set; } = string.Empty;

    public DateTime LastUpdated { get; set; }

    public string Title { get; set; } = string.Empty;

    public string Type { get; set; } = string.Empty;
}
