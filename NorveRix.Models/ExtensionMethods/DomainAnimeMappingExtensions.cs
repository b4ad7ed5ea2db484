using NorveRix.Models.AnimeMapping;

namespace NorveRix.Models.ExtensionMethods;

/// <summary>
///     Extensions for <see cref="DomainAnimeMapping" />.
/// </summary>
public static class DomainAnimeMappingExtensions
{
    /// <summary>
    ///     Two mappings are a pair when they share their MappingGuid; of a pair the one updated last
    ///     is returned, the first on a tie. Null when they are no pair.
    /// </summary>
    public static DomainAnimeMapping? SelectCorrectItemFromMatchingPair(this DomainAnimeMapping mapping,
        DomainAnimeMapping other)
    {
        if (mapping.MappingGuid != other.MappingGuid)
        {
            return null;
        }

        return other.LastUpdate > mapping.LastUpdate ? other : mapping;
    }
}
