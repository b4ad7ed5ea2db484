// Stand-in for MisakaNetwork.TransferModels' UnifiedMappingDetail (not served here).
namespace MisakaNetwork.TransferModels.Unified;

/// <summary>
///     One mapping entry between an AniDB anime and the provider anime of its UnifiedAnimeMapping. NorveRix copies it
///     to and from its own mapping by property name, so the episode ranges, types and titles travel with it.
/// </summary>
public class UnifiedMappingDetail
{
    public string AnidbEpisodes { get; set; } = string.Empty;

    public string? AnidbEpisodeType { get; set; }

    public int? AnidbId { get; set; }

    public string AnidbTitle { get; set; } = string.Empty;

    public DateTime? IsDeleted { get; set; }

    public Guid MappingGuid { get; set; }

    public bool Ongoing { get; set; }

    public string ProviderEpisodes { get; set; } = string.Empty;

    public string? ProviderEpisodeType { get; set; }

    public string ProviderTitle { get; set; } = string.Empty;

    public DateTime UpdateDate { get; set; }
}
