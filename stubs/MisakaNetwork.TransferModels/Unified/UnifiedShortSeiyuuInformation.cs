// Stand-in for MisakaNetwork.TransferModels' UnifiedShortSeiyuuInformation (not served here).
namespace MisakaNetwork.TransferModels.Unified;

/// <summary>
///     A voice actor as an anime or a character lists it.
/// </summary>
public class UnifiedShortSeiyuuInformation
{
    public int Id { get; set; }

    public string Language { get; set; } = string.Empty;

    public string Name { get; set; } = string.Empty;
}
