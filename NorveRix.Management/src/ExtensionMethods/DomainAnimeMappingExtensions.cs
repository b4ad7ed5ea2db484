using NorveRix.Models.AnimeMapping;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using BatMap;
using MisakaNetwork.TransferModels.Unified;

namespace NorveRix.Management.ExtensionMethods;

/// <summary>
///     Provides extension methods for the <see cref="DomainAnimeMapping" />
/// </summary>
public static class DomainAnimeMappingExtensions
{
    /// <summary>
    ///     Maps instances of <see cref="DomainAnimeMapping" /> into a single <see cref="UnifiedAnimeMapping" />
    ///     holding a list of <see cref="UnifiedMappingDetail" /> objects.
    /// </summary>
    /// <param name="mappingEntries">
    ///     Specifies the instances of <see cref="DomainAnimeMapping" /> to map into an instance of
    ///     <see cref="UnifiedAnimeMapping" />.
    /// </param>
    /// <param name="provider">Specifies the <see cref="DataProviders" /> to which the mapping belongs to.</param>
    /// <param name="providerId">Specifies the provider id to which the mapping belongs to.</param>
    /// <returns>The instance of type <see cref="UnifiedAnimeMapping" />.</returns>
    public static UnifiedAnimeMapping MapToUnifiedAnimeMapping(this IEnumerable<DomainAnimeMapping> mappingEntries,
        DataProviders provider, int providerId)
    {
        // BatMap does the field mapping per entry; the provider and provider id are then set once
        // on the containing object.
        var mappedEntries = Mapper.Map<DomainAnimeMapping, UnifiedMappingDetail>(mappingEntries);
        var result = new UnifiedAnimeMapping
        {
            Provider = provider.MapToMisakaNetworkProvider(),
            ProviderId = providerId
        };
        // The first mapped entry's update date stands for the whole mapping. An empty input falls
        // back to the current local time.
        result.UpdateDate = mappedEntries.Count > 0 ? mappedEntries[0].UpdateDate : DateTime.Now;
        result.MappingDetails.AddRange(mappedEntries);
        return result;
    }
}
