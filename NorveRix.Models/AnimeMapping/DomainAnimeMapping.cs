using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.AnimeMapping;

/// <summary>
///     Maps episodes of an AniDB anime onto episodes of an anime of another provider.
/// </summary>
public sealed class DomainAnimeMapping : IProviderEntity
{
    public DomainAnimeMapping()
    {
    }

    public DomainAnimeMapping(int providerId, DataProviders provider)
    {
        ProviderId = providerId;
        Provider = provider;
    }

    public string AnidbEpisodes { get; set; } = string.Empty;

    public string? AnidbEpisodeType { get; set; }

    public int? AnidbId { get; set; }

    public string AnidbTitle { get; set; } = string.Empty;

    public int Id { get; set; }

    /// <summary>
    ///     Set while a mapping is being set up, before it is first stored.
    /// </summary>
    public bool InitialSetup { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsNew { get; set; }

    public bool IsPlaceholder { get; set; }

    public bool IsSynchronized { get; set; }

    public DateTime LastUpdate { get; set; }

    public Guid MappingGuid { get; set; } = Guid.NewGuid();

    public bool Ongoing { get; set; }

    public bool PrimaryMapping { get; set; }

    public DataProviders Provider { get; set; }

    public string ProviderEpisodes { get; set; } = string.Empty;

    public string? ProviderEpisodeType { get; set; }

    public int ProviderId { get; set; }

    public string ProviderTitle { get; set; } = string.Empty;
}
