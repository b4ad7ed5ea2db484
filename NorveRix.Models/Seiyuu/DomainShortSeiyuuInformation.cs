namespace NorveRix.Models.Seiyuu;

/// <summary>
///     A voice actor as a character lists them.
/// </summary>
public sealed class DomainShortSeiyuuInformation
{
    public int Id { get; set; }

    public string Language { get; set; } = string.Empty;

    public string Name { get; set; } = string.Empty;
}
