// Stand-in for the single title entry of MisakaNetwork.TransferModels' AnidbAnimeTitles (not served here).
namespace MisakaNetwork.TransferModels.Anidb;

public class AnidbAnimeTitle
{
    public DateTime? IsDeleted { get; set; }

    public string Language { get; set; } = string.Empty;

    public DateTime LastUpdated { get; set; }

    public string Title { get; set; } = string.Empty;

    public string Type { get; set; } = string.Empty;
}
