// Stand-in for MisakaNetwork.TransferModels' UnifiedAnimeResources (not served here).
namespace MisakaNetwork.TransferModels.Unified;

/// <summary>
///     Links from an anime to its entries at other providers.
/// </summary>
public class UnifiedAnimeResources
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
