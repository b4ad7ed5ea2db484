// Stand-in for MisakaNetwork.TransferModels' UnifiedSeiyuuData (not served here).
using MisakaNetwork.TransferModels.Enumerations;

namespace MisakaNetwork.TransferModels.Unified;

public class UnifiedSeiyuuData
{
    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsPlaceholder { get; set; }

    public string? Language { get; set; }

    public DateTime LastUpdate { get; set; }

    public string Name { get; set; } = string.Empty;

    public DataProviders Provider { get; set; }

    public RetrievalStrategy RetrievalStrategy { get; set; }

    public List<UnifiedSeiyuuRole> Roles { get; set; } = [];
}
