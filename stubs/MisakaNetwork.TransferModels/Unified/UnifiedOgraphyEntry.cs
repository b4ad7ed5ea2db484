// Stand-in for MisakaNetwork.TransferModels' UnifiedOgraphyEntry (not served here).
using MisakaNetwork.TransferModels.Enumerations;

namespace MisakaNetwork.TransferModels.Unified;

/// <summary>
///     An anime a character appears in, with the role it has there.
/// </summary>
public class UnifiedOgraphyEntry
{
    public int Id { get; set; }

    public string Name { get; set; } = string.Empty;

    public DataProviders Provider { get; set; }

    public string RoleType { get; set; } = string.Empty;
}
