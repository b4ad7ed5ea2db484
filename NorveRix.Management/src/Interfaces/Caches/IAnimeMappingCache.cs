/*
 * Gives reference-counted access to anime mappings held as display models. It offers lookups by
 * AniDB id or by provider id, batch forms that return lists keyed by int id, and per-provider
 * tracking of changed or unsynchronized ids.
 */
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Management.Interfaces.Caches;

/// <summary>
/// Reference-counted cache of anime mappings.
/// </summary>
public interface IAnimeMappingCache : IReferenceCountingCache<AnimeMappingDisplayModel>, ICacheInformation
{
    /// <summary>
    /// Unlike the other lookups, this one returns domain mappings rather than display models.
    /// </summary>
    Task<List<DomainAnimeMapping>> GetMappingsForAnidbIdAsync(int anidbId);
    Task<List<AnimeMappingDisplayModel>> GetMappingsForAnimeAsync(int providerId);
    /// <summary>
    /// Results are dictionaries whose values are lists of mappings.
    /// </summary>
    Task<Dictionary<int, List<AnimeMappingDisplayModel>>> GetMappingsForMultipleAnidbIdsAsync(List<int> anidbIds);
    Task<Dictionary<int, List<AnimeMappingDisplayModel>>> GetMappingsForMultipleAnimeAsync(List<int> providerIds, DataProviders provider);
    Task<List<int>> GetMappingsThatHaveNotBeenSynchronizedAsync(DataProviders provider);
    Task<List<int>> GetProviderIdsUpdatedAfterLastUpdateAsync(DateTime lastUpdate, DataProviders provider);
    Task MarkMappingEntriesAsSynchronizedAsync(List<int> providerIds, DataProviders provider);
    Task RemoveAllMappingsForIdAsync(int providerId, DataProviders provider);
}
