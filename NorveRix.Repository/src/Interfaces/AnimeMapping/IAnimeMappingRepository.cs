/*
 * Stores DomainAnimeMapping records with batch support and answers lookups by AniDB id or by a
 * provider id paired with a DataProviders value. It also keeps a synchronization state per
 * provider: one method lists the ids not yet synchronized, and two methods mark one entry or a
 * list of entries as synchronized. One method removes every mapping for a provider id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.Enumerations;

namespace NorveRix.Repository.Interfaces.AnimeMapping;

public interface IAnimeMappingRepository : IBatchRepository<DomainAnimeMapping>
{
    Task<Dictionary<int, List<int>>> BatchRetrieveMappingIdsAsync(List<int> providerIds, DataProviders provider);
    Task<List<int>> GetMappingIdsForAnimeAsync(int providerId, DataProviders provider);
    Task<Dictionary<int, List<DomainAnimeMapping>>> GetMappingsForMultipleAnidbIdsAsync(List<int> anidbIds);
    Task<List<int>> GetMappingsThatHaveNotBeenSynchronizedAsync(DataProviders provider);
    Task<List<int>> GetProviderIdsUpdatedAfterLastUpdateAsync(DateTime dateToCheck, DataProviders provider);
    Task<ICollection<DomainAnimeMapping>> GetShowsThatContainAnidbMappingAsync(int anidbId);
    /// <summary>
    /// Overload of the one-argument form that also filters by an episode type string and a
    /// provider, and returns a List where the other returns an ICollection.
    /// </summary>
    Task<List<DomainAnimeMapping>> GetShowsThatContainAnidbMappingAsync(int anidbId, string anidbEpisodeType, DataProviders provider);
    Task MarkMappingEntriesAsSynchronizedAsync(List<int> providerIds, DataProviders provider);
    Task MarkMappingEntryAsSynchronizedAsync(int providerId, DataProviders provider);
    Task RemoveAllMappingForProviderAsync(int providerId, DataProviders provider);
}
