// Stand-in for the Misaka Network server's UnifiedHub: the hub methods NorveRix invokes, answered from MisakaNetworkData.
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.SignalR;
using MisakaNetwork.TransferModels.Anidb;
using MisakaNetwork.TransferModels.Enumerations;
using MisakaNetwork.TransferModels.Interfaces;
using MisakaNetwork.TransferModels.Unified;

namespace MisakaNetworkServer;

/// <summary>
///     "Ids updated since" means a later update date than the one given. A batch answers every id asked for: an id
///     the data set lacks comes back as a failed retrieval (anime, characters, seiyuu) or as an image not found;
///     titles and mappings the data set lacks are left out.
/// </summary>
[Authorize]
public sealed class UnifiedHub(MisakaNetworkData data) : Hub<IUnifiedHubClient>
{
    public async Task<bool> PushMapping(UnifiedAnimeMapping mapping)
    {
        Keep(mapping);
        await Clients.Others.AnimeMappingUpdated(mapping).ConfigureAwait(false);
        return true;
    }

    public async Task<bool> PushMappingBatch(List<UnifiedAnimeMapping> mappings)
    {
        mappings.ForEach(Keep);
        await Clients.Others.AnimeMappingsUpdated(mappings).ConfigureAwait(false);
        return true;
    }

    public UnifiedAnimeData RetrieveAnidbEntry(int animeId, bool ignoreCache, DataProviders provider) =>
        RetrieveAnimeBatch([animeId], provider)[0];

    public List<UnifiedAnimeData> RetrieveAnimeBatch(List<int> ids, DataProviders provider)
    {
        var found = data.Where(data.Anime, x => x.Provider == provider && ids.Contains(x.Id));
        return ids.Select(id => found.Find(x => x.Id == id) ?? FailedAnime(id, provider)).ToList();
    }

    public List<UnifiedAnimeMapping> RetrieveAnimeMappingBatch(List<int> ids, DataProviders provider) =>
        data.Where(data.Mappings, x => x.Provider == provider && ids.Contains(x.ProviderId));

    public List<UnifiedCharacterData> RetrieveCharacterBatch(List<int> ids, DataProviders provider)
    {
        var found = data.Where(data.Characters, x => x.Provider == provider && ids.Contains(x.Id));
        return ids.Select(id => found.Find(x => x.Id == id) ?? new UnifiedCharacterData
        {
            Id = id, Provider = provider, RetrievalStrategy = RetrievalStrategy.FailedDataRetrieval
        }).ToList();
    }

    public UnifiedImage RetrieveImage(int entryId, bool includeData, DataProviders provider, UnifiedType dataType) =>
        RetrieveImageBatch([entryId], includeData, provider, dataType)[0];

    public List<UnifiedImage> RetrieveImageBatch(List<int> ids, bool includeData, DataProviders provider, UnifiedType dataType)
    {
        var found = data.Where(data.Images, x => x.Provider == provider && x.DataType == dataType && ids.Contains(x.EntryId));
        return ids.Select(id => found.Find(x => x.EntryId == id) ?? new UnifiedImage
        {
            EntryId = id, Provider = provider, DataType = dataType, ImageFound = false,
            ErrorMessage = $"No {provider} {dataType} image for {id}"
        }).ToList();
    }

    public List<UnifiedSeiyuuData> RetrieveSeiyuuBatch(List<int> ids, DataProviders provider)
    {
        var found = data.Where(data.Seiyuu, x => x.Provider == provider && ids.Contains(x.Id));
        return ids.Select(id => found.Find(x => x.Id == id) ?? new UnifiedSeiyuuData
        {
            Id = id, Provider = provider, RetrievalStrategy = RetrievalStrategy.FailedDataRetrieval
        }).ToList();
    }

    public List<int> RetrieveUpdatedAnimeMappingIds(DateTime lastUpdate, DataProviders provider) =>
        data.Where(data.Mappings, x => x.Provider == provider && MisakaNetworkData.UpdatedSince(x.UpdateDate, lastUpdate))
            .Select(x => x.ProviderId).ToList();

    public List<int> RetrieveUpdatedCharacterIds(DateTime lastUpdate, DataProviders provider) =>
        data.Where(data.Characters, x => x.Provider == provider && MisakaNetworkData.UpdatedSince(x.LastUpdate, lastUpdate))
            .Select(x => x.Id).ToList();

    public List<int> RetrieveUpdatedIds(DateTime lastUpdate, DataProviders provider) =>
        data.Where(data.Anime, x => x.Provider == provider && MisakaNetworkData.UpdatedSince(x.LastUpdate, lastUpdate))
            .Select(x => x.Id).ToList();

    public List<int> RetrieveUpdatedImageIds(DataProviders provider, UnifiedType dataType, bool includeData, DateTime lastUpdate) =>
        data.Where(data.Images, x => x.Provider == provider && x.DataType == dataType &&
                                     MisakaNetworkData.UpdatedSince(x.LastUpdate, lastUpdate))
            .Select(x => x.EntryId).ToList();

    public List<int> RetrieveUpdatedSeiyuuIds(DateTime lastUpdate, DataProviders provider) =>
        data.Where(data.Seiyuu, x => x.Provider == provider && MisakaNetworkData.UpdatedSince(x.LastUpdate, lastUpdate))
            .Select(x => x.Id).ToList();

    public List<int> RetrieveUpdatedTitleIds(DateTime lastUpdate) =>
        data.Where(data.Titles, x => MisakaNetworkData.UpdatedSince(x.LastUpdate, lastUpdate)).Select(x => x.Id).ToList();

    public List<AnidbAnimeTitles> RetrieveUpdatedTitles(List<int> ids) => data.Where(data.Titles, x => ids.Contains(x.Id));

    private static UnifiedAnimeData FailedAnime(int id, DataProviders provider) => new()
    {
        Id = id, Provider = provider, RetrievalStrategy = RetrievalStrategy.FailedDataRetrieval,
        Notes = $"{provider} anime {id} is not in the data set"
    };

    /// <summary>
    ///     Keeps a pushed mapping in place of the one held for the same provider anime, dated now so that other
    ///     clients find it among the updated ids.
    /// </summary>
    private void Keep(UnifiedAnimeMapping mapping)
    {
        mapping.UpdateDate = DateTime.UtcNow;
        data.Store(data.Mappings, mapping, x => x.Provider == mapping.Provider && x.ProviderId == mapping.ProviderId);
    }
}
