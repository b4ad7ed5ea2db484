namespace NorveRix.Models.Anidb;

/// <summary>
///     All titles of one AniDB anime.
/// </summary>
public sealed class AnidbTitleCollection
{
    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public DateTime LastUpdate { get; set; }

    public List<AnidbTitle> Titles { get; set; } = [];
}
