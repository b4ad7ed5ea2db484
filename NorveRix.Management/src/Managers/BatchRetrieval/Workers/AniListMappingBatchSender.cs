/*
 * Sends AniList anime mappings to the MisakaNetwork for the base push loop. For each batch of
 * anime ids it loads their mappings from the mapping cache, converts each anime's mappings into
 * one UnifiedAnimeMapping, and pushes the list in one low-priority request. The returned flag
 * decides whether the base class marks the batch synchronized.
 */
using NorveRix.Management.ExtensionMethods;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Management.Managers.BatchRetrieval.BaseClasses;
using NorveRix.Settings.Interfaces.Performance;
using MisakaNetwork.TransferModels.Unified;
using Serilog;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NorveRix.Management.Managers.BatchRetrieval.Workers;

public class AniListMappingBatchSender : MappingBatchSenderBase, IBatchSender
{
    private readonly IAnimeMappingCache _mappingCache;

    public AniListMappingBatchSender(IApiManager apiManager, ILogger logger, IPerformanceManager performanceManager, IGlobalCache globalCache, IAnimeMappingCache mappingCache) 
        : base(apiManager, logger, performanceManager, globalCache)
    {
        _mappingCache = mappingCache;
        ContentType = ContentType.Data;
        DataType = DataTypes.Mapping;
        Provider = DataProviders.AniList;
    }

    public ContentType ContentType { get; }
    public DataTypes DataType { get; }

    protected override int GetBatchSize()
    {
        return PerformanceManager.MisakaNetworkBatchSize;
    }

    protected override async Task<bool> PushEntriesToMisakaNetworkAsync(List<int> entryIds, int currentEntries, int totalEntries)
    {
        var description = $"Update batch of {entryIds.Count} mapping entries. ({currentEntries} of {totalEntries})";

        var mappingsToSend = new List<UnifiedAnimeMapping>();
        // Ids for which the cache returns no entry add no mapping, so the pushed list can be
        // shorter than the batch.
        foreach (var (key, value) in await _mappingCache.GetMappingsForMultipleAnimeAsync(entryIds, Provider))
        {
            // All domain mappings of one anime, keyed by its id, become a single unified mapping.
            var mapping = value.Select(x => x.DomainAnimeMapping).MapToUnifiedAnimeMapping(Provider, key);
            mappingsToSend.Add(mapping);
        }

        // True lets the base class mark every id of this batch synchronized, including ids that
        // produced no mapping.
        return await ApiManager.PushMappingBatchToTheMisakaNetworkAsync(mappingsToSend, Provider,TicketPriority.Low, description).ConfigureAwait(false);
    }
}
