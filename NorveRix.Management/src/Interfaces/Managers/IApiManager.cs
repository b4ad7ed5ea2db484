/*
 * Declares a request manager that inherits the ApiTicket queue from ITicketManagerBase and adds
 * one async method per kind of request. Every request method takes a TicketPriority and a
 * description string. Most return a tuple of a HasSucceeded flag with a nullable payload, so
 * callers should check the flag before reading the data. The requests cover id discovery since a
 * lastUpdate date, batch retrieval by id list, single-entry retrieval, and mapping pushes. Calls
 * keyed by an ed2K hash and size are also included. Two settable flags control ticket trimming.
 */
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Models.Anidb;
using NorveRix.Models.ApiRequests;
using NorveRix.Models.Enumerations;
using MisakaNetwork.TransferModels.Anidb;
using MisakaNetwork.TransferModels.Unified;

namespace NorveRix.Management.Interfaces.Managers;

public interface IApiManager : ITicketManagerBase<ApiTicket>
{
    /// <summary>
    /// A separate bool from TrimTickets, so each can be set on its own.
    /// </summary>
    bool TrimFailedTickets { get; set; }
    bool TrimTickets { get; set; }
    /// <summary>
    /// The nullable edit, watched and watchDate arguments can be left unset. The file is identified
    /// by its ed2K string plus a long size.
    /// </summary>
    Task<bool> AddFileToAnidbListAsync(TicketPriority priority, string ed2K, long size, bool? edit, AnidbUdpFileState state, bool? watched, DateTime? watchDate, string description);
    /// <summary>
    /// A synchronous bool query keyed by provider, data type and entry id, unlike the async request
    /// methods around it.
    /// </summary>
    bool OpenTicketExistsFor(DataProviders provider, DataTypes dataType, int entryId);
    Task<bool> PushMappingBatchToTheMisakaNetworkAsync(List<UnifiedAnimeMapping> mappingsToPush, DataProviders provider, TicketPriority priority, string description);
    Task<bool> PushMappingToTheMisakaNetworkAsync(UnifiedAnimeMapping mappingToPush, DataProviders provider, TicketPriority priority, string description);
    Task<(bool HasSucceeded, List<int>? TitleIds)> RetrieveAnidbTitleIdsRequiringUpdateFromMisakaNetworkAsync(DataProviders provider, DateTime lastUpdate, TicketPriority priority, string description);
    /// <summary>
    /// Returns only a bool, not the anime data. It is the only request here that takes an
    /// ignoreCache flag.
    /// </summary>
    Task<bool> RetrieveAnimeFromMisakaNetwork(DataProviders provider, int animeId, TicketPriority priority, string description, bool ignoreCache);
    Task<(bool HasSucceeded, List<int>? EntryIds)> RetrieveAnimeIdsRequiringMappingUpdateFromMisakaNetworkAsync(DataProviders provider, DateTime lastUpdate, TicketPriority priority, string description);
    Task<(bool HasSucceeded, List<int>? EntryIds)> RetrieveAnimeIdsRequiringUpdateFromMisakaNetworkAsync(DataProviders provider, DateTime lastUpdate, TicketPriority priority, string description);
    Task<(bool HasSucceeded, List<AnidbAnimeTitles>? AnimeTitles)> RetrieveBatchAnidbTitlesFromMisakaNetworkAsync(List<int> idsToRequest, TicketPriority priority, string description);
    Task<(bool HasSucceeded, List<UnifiedAnimeData>? AnimeEntries)> RetrieveBatchAnimeEntriesFromMisakaNetworkAsync(DataProviders provider, List<int> idsToRequest, TicketPriority priority, string description);
    Task<(bool HasSucceeded, List<UnifiedAnimeMapping>? Mappings)> RetrieveBatchAnimeMappingEntriesFromMisakaNetworkAsync(DataProviders provider, List<int> idsToRequest, TicketPriority priority, string description);
    Task<(bool HasSucceeded, List<UnifiedCharacterData>? CharacterEntries)> RetrieveBatchCharacterEntriesFromMisakaNetworkAsync(DataProviders provider, List<int> idsToRequest, TicketPriority priority, string description);
    Task<(bool HasSucceeded, List<UnifiedImage>? Images)> RetrieveBatchImagesFromMisakaNetworkAsync(DataProviders provider, DataTypes dataType, List<int> idsToRequest, TicketPriority priority, string description);
    Task<(bool HasSucceeded, List<UnifiedSeiyuuData>? SeiyuuEntries)> RetrieveBatchSeiyuuEntriesFromMisakaNetworkAsync(DataProviders provider, List<int> idsToRequest, TicketPriority priority, string description);
    Task<(bool HasSucceeded, List<int>? CharacterIds)> RetrieveCharacterIdsRequiringUpdateFromMisakaNetworkAsync(DataProviders provider, DateTime lastUpdate, TicketPriority priority, string description);
    /// <summary>
    /// The only request whose tuple adds an Error string next to the nullable payload, giving a
    /// failure a text reason.
    /// </summary>
    Task<(bool HasSucceeded, AnidbEpisode? Episode, string? Error)> RetrieveFileDetailFromAnidbAsync(TicketPriority priority, string ed2K, long size, string description);
    /// <summary>
    /// Its parameter order and result tuple match the image retrieval delegate that
    /// IImageManager.InjectMethods accepts. The order is entryId, provider, dataType, priority,
    /// description.
    /// </summary>
    Task<(bool HasSucceeded, UnifiedImage? ImageData)> RetrieveImageFromMisakaNetworkAsync(int entryId, DataProviders provider, DataTypes dataType, TicketPriority priority, string description);
    Task<(bool HasSucceeded, List<int>? ImageIds)> RetrieveImageIdsRequiringUpdateFromMisakaNetworkAsync(DataProviders provider, DataTypes dataType, DateTime lastUpdate, TicketPriority priority, string description);
    Task<(bool HasSucceeded, List<int>? SeiyuuIds)> RetrieveSeiyuuIdsRequiringUpdateFromMisakaNetworkAsync(DataProviders provider, DateTime lastUpdate, TicketPriority priority, string description);
    Task<bool> VoteForAnidbEntryAsync(TicketPriority priority, int entryId, int vote, string description);
}
