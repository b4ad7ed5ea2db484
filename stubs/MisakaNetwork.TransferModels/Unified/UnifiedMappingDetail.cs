// Stand-in for MisakaNetwork.TransferModels' UnifiedMappingDetail (not served here).
namespace MisakaNetwork.TransferModels.Unified;

/// <summary>
///     One mapping entry between an AniDB anime and the provider anime of its UnifiedAnimeMapping.
/// </summary>
public class UnifiedMappingDetail
{
    public string? AnidbEpisodeType { get; set; }

    public int? AnidbId { get; set; }

    public DateTime? IsDeleted { get; set; }

    public Guid MappingGuid { get; set; }

    public DateTime UpdateDate { get; set; }
}
