using NorveRix.Models.AnimeMapping;

namespace NorveRix.Models.FileProcessing.Payloads.Components;

/// <summary>
///     The anime of the display provider that a file's AniDB episode is mapped to.
/// </summary>
public sealed class ProviderAnimeDetails
{
    public ProviderAnimeDetails(DomainAnimeMapping mapping)
    {
        Mapping = mapping;
    }

    public int AnimeId => Mapping.ProviderId;

    public DomainAnimeMapping Mapping { get; }

    public string Title => Mapping.ProviderTitle;

    /// <summary>
    ///     The provider's episode type of the mapped episodes.
    /// </summary>
    public string Type => Mapping.ProviderEpisodeType ?? string.Empty;
}
