using NorveRix.Models.Seiyuu;

namespace NorveRix.Models.Character;

/// <summary>
///     A character as an anime lists it: name, role and voice actors.
/// </summary>
public sealed class DomainShortCharacterInformation
{
    public string CharacterName { get; set; } = string.Empty;

    public string CharacterType { get; set; } = string.Empty;

    public int Id { get; set; }

    public List<DomainShortSeiyuuInformation> Seiyuu { get; set; } = [];
}
