// Stand-in for MisakaNetwork.TransferModels' UnifiedShortCharacterInformation (not served here).
namespace MisakaNetwork.TransferModels.Unified;

/// <summary>
///     A character as an anime lists it: name, role and voice actors.
/// </summary>
public class UnifiedShortCharacterInformation
{
    public string CharacterName { get; set; } = string.Empty;

    public string CharacterType { get; set; } = string.Empty;

    public int Id { get; set; }

    public List<UnifiedShortSeiyuuInformation> Seiyuu { get; set; } = [];
}
