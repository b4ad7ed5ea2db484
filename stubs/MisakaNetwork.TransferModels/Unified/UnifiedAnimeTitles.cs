// Stand-in for MisakaNetwork.TransferModels' UnifiedAnimeTitles (not served here).
namespace MisakaNetwork.TransferModels.Unified;

/// <summary>
///     The titles of an anime besides its main title, by kind.
/// </summary>
public class UnifiedAnimeTitles
{
    public List<string> English { get; set; } = [];

    public List<string> Japanese { get; set; } = [];

    public List<string> Synonyms { get; set; } = [];
}
