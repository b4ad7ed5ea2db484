using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.Anidb;

/// <summary>
///     An AniDB episode with the files AniDB knows for it.
/// </summary>
public sealed class AnidbEpisode : IProviderEntity
{
    /// <summary>
    ///     Id of the anime the episode belongs to.
    /// </summary>
    public int AnidbId { get; set; }

    public string AnimeTitle { get; set; } = string.Empty;

    /// <summary>
    ///     The episode number as AniDB writes it, with the letter of its type in front for
    ///     episodes that are not regular ones (S1, C2, ...).
    /// </summary>
    public string EpisodeNumber { get; set; } = string.Empty;

    public List<AnidbFileDetails> Files { get; set; } = [];

    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsPlaceholder { get; set; }

    public DateTime LastUpdate { get; set; }

    public DataProviders Provider => DataProviders.Anidb;
}
