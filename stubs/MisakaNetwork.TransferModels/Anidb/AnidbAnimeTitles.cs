// Stand-in for MisakaNetwork.TransferModels' AnidbAnimeTitles (not served here).
namespace MisakaNetwork.TransferModels.Anidb;

/// <summary>
///     All titles of one AniDB anime.
/// </summary>
public class AnidbAnimeTitles
{
    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public DateTime LastUpdate { get; set; }

    public List<AnidbAnimeTitle> Titles { get; set; } = [];
}
