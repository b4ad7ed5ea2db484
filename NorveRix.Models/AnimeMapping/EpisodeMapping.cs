namespace NorveRix.Models.AnimeMapping;

/// <summary>
///     One AniDB episode of a mapping and the provider episode it maps onto.
/// </summary>
public sealed class EpisodeMapping
{
    public EpisodeMapping(int aniDbEpisode, int providerEpisode)
    {
        AniDbEpisode = aniDbEpisode;
        ProviderEpisode = providerEpisode;
    }

    public int AniDbEpisode { get; }

    public int ProviderEpisode { get; }
}
