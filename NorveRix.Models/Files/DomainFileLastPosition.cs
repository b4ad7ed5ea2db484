/*
 * Holds where playback of one AniDB episode last stopped, with the provider, placeholder, deletion
 * and update fields shared by stored, cached provider entities.
 */
using VaraniumSharp.Interfaces.Caching;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.Files;

/// <summary>
///     Where playback of an episode last stopped.
/// </summary>
public sealed class DomainFileLastPosition : IProviderEntity, ICacheEntry
{
    public int AnidbEpisodeId { get; set; }

    public int EpisodeNumber { get; set; }

    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsPlaceholder { get; set; }

    public DateTime LastUpdate { get; set; }

    /// <summary>
    /// A long, so the position is not limited to the range of an int.
    /// </summary>
    public long PositionInSeconds { get; set; }

    public DataProviders Provider { get; set; }
}
