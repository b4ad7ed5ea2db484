// Stand-in for MisakaNetwork.TransferModels' UnifiedSeiyuuRole (not served here).
namespace MisakaNetwork.TransferModels.Unified;

/// <summary>
///     A character a seiyuu voices, in one anime.
/// </summary>
public class UnifiedSeiyuuRole
{
    public int AnimeId { get; set; }

    public string AnimeTitle { get; set; } = string.Empty;

    public int CharacterId { get; set; }

    public string CharacterName { get; set; } = string.Empty;

    public string RoleType { get; set; } = string.Empty;
}
