using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.Blacklist;

/// <summary>
///     A file, by fingerprint, that is kept out of the collection, with the reason.
/// </summary>
public sealed class DomainBlacklistModel : IProviderEntity
{
    public int? AniDbId { get; set; }

    public string AnimeTitle { get; set; } = string.Empty;

    public int? EpisodeNumber { get; set; }

    public string Fingerprint { get; set; } = string.Empty;

    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsPlaceholder { get; set; }

    public DateTime LastUpdate { get; set; }

    public DataProviders Provider { get; set; } = DataProviders.User;

    public string Reason { get; set; } = string.Empty;

    /// <summary>
    ///     Takes the details of another entry for the same fingerprint, keeping its own id.
    /// </summary>
    public void Update(DomainBlacklistModel other)
    {
        AniDbId = other.AniDbId;
        AnimeTitle = other.AnimeTitle;
        EpisodeNumber = other.EpisodeNumber;
        IsDeleted = other.IsDeleted;
        LastUpdate = other.LastUpdate;
        Reason = other.Reason;
    }
}
