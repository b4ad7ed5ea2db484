// Stand-in for MisakaNetwork.TransferModels' UnifiedAnimeMapping (not served here).
using MisakaNetwork.TransferModels.Enumerations;

namespace MisakaNetwork.TransferModels.Unified;

/// <summary>
///     All mapping entries of one provider anime.
/// </summary>
public class UnifiedAnimeMapping
{
    public List<UnifiedMappingDetail> MappingDetails { get; set; } = [];

    public DataProviders Provider { get; set; }

    public int ProviderId { get; set; }

    public DateTime UpdateDate { get; set; }
}
