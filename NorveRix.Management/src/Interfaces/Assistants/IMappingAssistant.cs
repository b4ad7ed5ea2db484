using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;

namespace NorveRix.Management.Interfaces.Assistants;

/// <summary>
/// Mappings link AniDB ids to another provider's ids, so each int id means something only together
/// with its provider argument. RetrieveProviderMappingAsync returns a nullable tuple, so callers
/// must handle null before reading the provider id or the mapping.
/// </summary>
public interface IMappingAssistant
{
    /// <summary>
    /// Automatically maps an anime to a episode and its position within the anidb anime.
    /// </summary>
    /// <param name="providerId">The ID of the anime to map.</param>
    /// <param name="provider">The data provider to use for the mapping.</param>
    Task<bool> AttemptToAutoMapAnimeAsync(int providerId, DataProviders provider);

    /// <summary>
    /// Attempts to map an AniDB anime to a specific data provider.
    /// </summary>
    /// <param name="anidbId">The ID of the AniDB anime.</param>
    /// <param name="provider">The data provider to map to.</param>
    Task<bool> AttemptToMapAnidbToProviderAsync(int anidbId, DataProviders provider);

    /// <summary>
    /// Retrieves the anime mapping for a provider based on the AniDB ID and episode number.
    /// </summary>
    /// <param name="anidbId">The AniDB ID of the anime.</param>
    /// <param name="episodeNumber">The episode number.</param>
    /// <param name="episodeType">The episode type.</param>
    Task<(int ProviderId, DomainAnimeMapping AniDbMapping)?> RetrieveProviderMappingAsync(int anidbId, int episodeNumber, string episodeType);

    /// <summary>
    /// Saves the mapping of an anime and its attached mappings.
    /// </summary>
    /// <param name="anime">The anime display model.</param>
    /// <param name="mappings">The list of anime mapping display models.</param>
    Task<bool> SaveMappingsAsync(AnimeDisplayModel anime, List<AnimeMappingDisplayModel> mappings);
}
