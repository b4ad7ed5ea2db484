// Stand-in for MisakaNetwork.TransferModels' UnifiedAnimeData (not served here).
using MisakaNetwork.TransferModels.Enumerations;

namespace MisakaNetwork.TransferModels.Unified;

public class UnifiedAnimeData
{
    public DateTime? EndDate { get; set; }

    public int? Episodes { get; set; }

    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsPlaceholder { get; set; }

    public DateTime LastUpdate { get; set; }

    /// <summary>
    ///     The server's remarks on the retrieval; empty when it has none.
    /// </summary>
    public string Notes { get; set; } = string.Empty;

    public DataProviders Provider { get; set; }

    public RetrievalStrategy RetrievalStrategy { get; set; }

    public string Season { get; set; } = string.Empty;

    public string Title { get; set; } = string.Empty;
}
