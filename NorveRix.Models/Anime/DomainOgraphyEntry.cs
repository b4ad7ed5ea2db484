using NorveRix.Models.Enumerations;

namespace NorveRix.Models.Anime;

/// <summary>
///     One anime a character appears in, with the character's role there.
/// </summary>
public sealed class DomainOgraphyEntry
{
    public int Id { get; set; }

    public string Name { get; set; } = string.Empty;

    public DataProviders Provider { get; set; }

    public string RoleType { get; set; } = string.Empty;
}
