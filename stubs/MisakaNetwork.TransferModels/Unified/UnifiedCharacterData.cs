// Stand-in for MisakaNetwork.TransferModels' UnifiedCharacterData (not served here).
using MisakaNetwork.TransferModels.Enumerations;

namespace MisakaNetwork.TransferModels.Unified;

public class UnifiedCharacterData
{
    public List<UnifiedOgraphyEntry> Animeography { get; set; } = [];

    /// <summary>
    ///     The character's role in each anime, by anime id.
    /// </summary>
    public Dictionary<int, string> AnimeRoles { get; set; } = [];

    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsPlaceholder { get; set; }

    public DateTime LastUpdate { get; set; }

    public string Name { get; set; } = string.Empty;

    public DataProviders Provider { get; set; }

    public RetrievalStrategy RetrievalStrategy { get; set; }

    public List<UnifiedShortSeiyuuInformation> Seiyuu { get; set; } = [];
}
