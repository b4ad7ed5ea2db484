namespace NorveRix.Models.Anime;

/// <summary>
///     Links from an anime to its entries at other providers.
/// </summary>
public sealed class DomainAnimeResources
{
    /// <summary>
    ///     The MyAnimeList entry an AniList anime points to.
    /// </summary>
    public int? AniListMalId { get; set; }

    /// <summary>
    ///     The MyAnimeList entries an AniDB anime is linked to.
    /// </summary>
    public List<int> MalIds { get; set; } = [];
}
