namespace NorveRix.Models.Seiyuu;

/// <summary>
///     One character a voice actor plays in one anime.
/// </summary>
public sealed class DomainSeiyuuRole
{
    public int AnimeId { get; set; }

    public string AnimeTitle { get; set; } = string.Empty;

    public int CharacterId { get; set; }

    public string CharacterName { get; set; } = string.Empty;

    public string RoleType { get; set; } = string.Empty;
}
