// Stand-in for MisakaNetwork.TransferModels' UnifiedAnimeData (not served here).
using MisakaNetwork.TransferModels.Enumerations;

namespace MisakaNetwork.TransferModels.Unified;

public class UnifiedAnimeData
{
    public List<UnifiedShortCharacterInformation> Characters { get; set; } = [];

    public int? DurationInMinutes { get; set; }

    public DateTime? EndDate { get; set; }

    public int? Episodes { get; set; }

    public List<string> Genres { get; set; } = [];

    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsPlaceholder { get; set; }

    public DateTime LastUpdate { get; set; }

    /// <summary>
    ///     The server's remarks on the retrieval; empty when it has none.
    /// </summary>
    public string Notes { get; set; } = string.Empty;

    public UnifiedAnimeTitles OtherTitles { get; set; } = new();

    public DataProviders Provider { get; set; }

    public UnifiedAnimeResources Resources { get; set; } = new();

    public RetrievalStrategy RetrievalStrategy { get; set; }

    public List<UnifiedAiringSchedule> ScreeningDates { get; set; } = [];

    public string Season { get; set; } = string.Empty;

    public string Status { get; set; } = string.Empty;

    public string Title { get; set; } = string.Empty;

    public string Type { get; set; } = string.Empty;
}
