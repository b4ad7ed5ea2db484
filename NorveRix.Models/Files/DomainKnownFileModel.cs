using NorveRix.Models.Anidb;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;
using NorveRix.Models.MediaInfo;

namespace NorveRix.Models.Files;

/// <summary>
///     A file AniDB knows, by hash and size, with the episode it belongs to.
/// </summary>
public sealed class DomainKnownFileModel : IProviderEntity
{
    public int AnidbAnimeId { get; set; }

    public int AnidbEpisodeId { get; set; }

    public string AnimeTitle { get; set; } = string.Empty;

    public string Crc { get; set; } = string.Empty;

    public string Ed2K { get; set; } = string.Empty;

    public int EpisodeNumber { get; set; }

    public string EpisodeTitle { get; set; } = string.Empty;

    public string EpisodeType { get; set; } = string.Empty;

    public string Extension { get; set; } = string.Empty;

    public AnidbFileDetails FileDetails { get; set; } = new();

    public string FileSource { get; set; } = string.Empty;

    public string FileVersion { get; set; } = string.Empty;

    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsPlaceholder { get; set; }

    public DateTime LastUpdate { get; set; }

    public MediaItem? MediaInfo { get; set; }

    public DataProviders Provider { get; set; }

    public long Size { get; set; }

    public string SubGroup { get; set; } = string.Empty;
}
