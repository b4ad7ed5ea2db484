/*
 * Turns incoming data (AniDB title sets and unified anime, mapping, character, image and seiyuu
 * records) into storage tickets and hands them to the inherited ticket pipeline. Each public
 * method maps its input to domain entities with BatMap and builds a StorageTicket holding an id, a
 * display label, data type, provider, the entity (or a DomainBatchStorageModel wrapping a list)
 * and the cache method that will save it. It then awaits AddTicketAsync and returns that call's
 * bool together with the ticket so the caller can follow it. The two caches are the only state and
 * are set once in the constructor.
 */
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Management.TicketProcessingBase;
using NorveRix.Models;
using NorveRix.Models.Anidb;
using NorveRix.Models.Anime;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.Character;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Images;
using NorveRix.Models.Seiyuu;
using NorveRix.Models.Shared;
using NorveRix.Models.Storage;
using MisakaNetwork.TransferModels.Anidb;
using MisakaNetwork.TransferModels.Unified;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Management.Managers.Storage;

/// <summary>
/// Registered as a singleton behind IStorageManager, so every consumer shares one instance and the
/// same two cache references.
/// </summary>
[AutomaticContainerRegistration(typeof(IStorageManager), ServiceReuse.Singleton)]
public sealed class StorageManager : TicketProcessingBase<StorageTicket>, IStorageManager
{
    /// <summary>
    /// Only the AniDB title batch path saves through this cache; every other path uses the global
    /// cache.
    /// </summary>
    private readonly IAnimeCache _animeCache;
    private readonly IGlobalCache _globalCache;

    /// <summary>
    /// The logger is scoped to this type with ForContext, and the class name is passed to the base
    /// as its identifying name.
    /// </summary>
    public StorageManager(ILogger logger,
        IGlobalCache globalCache,
        IAnimeCache animeCache,
        ISettingManager settingManager,
        DispatcherQueueHelper dispatcherQueueHelper)
        : base(logger.ForContext<StorageManager>(), settingManager, nameof(StorageManager), dispatcherQueueHelper)
    {
        _globalCache = globalCache;
        _animeCache = animeCache;
    }

    public async Task<(bool Success, StorageTicket Ticket)> StoreAnidbTitleBatchAsync(List<AnidbAnimeTitles> batchToStore)
    {
        // Maps the list element by element; the result is a sequence of title collections, each
        // upcast to IEntity below so the batch model can hold them.
        var mappedBatch = BatMap.Mapper.Map<AnidbAnimeTitles, AnidbTitleCollection>(batchToStore);
        // Batch tickets use id 0 because there is no single owning anime, and the label holds only
        // the count, e.g. 3 entries give "Store batch with 3". The provider is fixed to AniDB
        // rather than read from the data, so an empty list is accepted here.
        var ticket = new StorageTicket(0, $"Store batch with {batchToStore.Count}",
            DataTypes.Titles, DataProviders.Anidb, new DomainBatchStorageModel(mappedBatch.Select(x => (IEntity)x).ToList()),
            _animeCache.SaveAnidbTitleBatchCollectionAsync);

        bool result = await AddTicketAsync(ticket).ConfigureAwait(false);

        return (result, ticket);
    }

    public async Task<(bool Success, StorageTicket Ticket)> StoreAnidbTitlesAsync(AnidbAnimeTitles titlesToStore)
    {
        var mappedTitles = BatMap.Mapper.Map<AnidbAnimeTitles, AnidbTitleCollection>(titlesToStore);
        int animeId = mappedTitles.Id;
        // The label pairs the main title with a suffix, e.g. main title "X" gives "X - Titles".
        string ticketId = $"{mappedTitles.GetMainTitle()} - Titles";
        DataTypes dataType = DataTypes.Titles;
        DataProviders dataProvider = mappedTitles.Provider;
        var entityObj = mappedTitles as IEntity;
        var entityHandlerMethod = _globalCache.SaveAnidbTitleCollectionAsync;
        var ticket = new StorageTicket(animeId, ticketId, dataType, dataProvider, entityObj, entityHandlerMethod);

        bool result = await AddTicketAsync(ticket).ConfigureAwait(false);

        return (result, ticket);
    }

    public async Task<(bool Success, StorageTicket Ticket)> StoreUnifiedAnimeAsync(UnifiedAnimeData animeToStore)
    {
        // The ticket id and provider come from the mapped DomainAnime, not from the transfer
        // object, so they reflect whatever the mapping produced.
        var mappedAnime = BatMap.Mapper.Map<UnifiedAnimeData, DomainAnime>(animeToStore);
        int animeId = mappedAnime.Id;
        string ticketId = $"{mappedAnime.Id} - {mappedAnime.Title}";
        DataTypes dataType = DataTypes.Anime;
        DataProviders dataProvider = mappedAnime.Provider;
        IEntity entityObj = mappedAnime;
        // The explicit cast picks the SaveReadmodelAsync reached through
        // ICacheBase<AnimeDisplayModel>, so that overload is bound as the ticket's Func<IEntity,
        // Task<bool>> handler.
        Func<IEntity, Task<bool>> entityHandlerMethod = ((ICacheBase<AnimeDisplayModel>)_globalCache).SaveReadmodelAsync;
        var ticket = new StorageTicket(animeId, ticketId, dataType, dataProvider, entityObj, entityHandlerMethod);

        bool result = await AddTicketAsync(ticket).ConfigureAwait(false);

        return (result, ticket);
    }

    public async Task<(bool Success, StorageTicket Ticket)> StoreUnifiedAnimeBatchAsync(List<UnifiedAnimeData> batchToStore)
    {
        var mappedBatch = BatMap.Mapper.Map<UnifiedAnimeData, DomainAnime>(batchToStore);
        string ticketId = $"Store batch with {batchToStore.Count}";
        var entities = mappedBatch.Select(x => (IEntity)x).ToList();

        var ticket = new StorageTicket(0, ticketId,
            DataTypes.Anime, batchToStore[0].Provider.MapFromMisakaNetworkProvider(),
            new DomainBatchStorageModel(entities),
            _globalCache.SaveBatchAsync);

        bool result = await AddTicketAsync(ticket).ConfigureAwait(false);

        // Explicitly clear the entity list after addition to prevent memory leaks
        entities.Clear();

        return (result, ticket);
    }

    /// <summary>
    /// Flattens each mapping's detail list into one list of DomainAnimeMapping entities, stamping
    /// each detail with its parent's provider id and provider.
    /// </summary>
    public async Task<(bool Success, StorageTicket Ticket)> StoreUnifiedAnimeMappingBatchAsync(List<UnifiedAnimeMapping> batchToStore)
    {
        List<DomainAnimeMapping> mappedBatch = [];
        foreach(var mapping in batchToStore)
        {
            // Duplicates are removed by MappingGuid only within one parent mapping, keeping the
            // first occurrence; details with the same guid under two different parents both
            // survive.
            List<DomainAnimeMapping> mappingDetail = mapping.MappingDetails.Select(x => BatMap.Mapper.Map<UnifiedMappingDetail, DomainAnimeMapping>(x))
                .DistinctBy(x => x.MappingGuid)
                .ToList();

            foreach (var detail in mappingDetail)
            {
                detail.ProviderId = mapping.ProviderId;
                detail.Provider = mapping.Provider.MapFromMisakaNetworkProvider();
                // Every stored detail is marked synchronized before saving.
                detail.IsSynchronized = true;
                mappedBatch.Add(detail);
            }
        }
        
        // The count in the label is the number of parent mappings, not the number of details
        // saved; e.g. 2 mappings with 3 details each still read "Store batch with 2".
        string ticketId = $"Store batch with {batchToStore.Count}";
        var entities = mappedBatch.Select(x => (IEntity)x).ToList();

        var ticket = new StorageTicket(0, ticketId,
            DataTypes.Mapping, batchToStore[0].Provider.MapFromMisakaNetworkProvider(),
            new DomainBatchStorageModel(entities),
            HandleMappingSave);

        bool result = await AddTicketAsync(ticket).ConfigureAwait(false);

        // Explicitly clear the entity list after addition to prevent memory leaks
        entities.Clear();

        return (result, ticket);
    }

    /// <summary>
    /// Adapts SaveMappingBatchAsync, which takes an extra bool, to the single-argument handler
    /// shape a ticket needs, always passing false.
    /// </summary>
    private async Task<bool> HandleMappingSave(IEntity batchWrapper)
    {
        return await _globalCache.SaveMappingBatchAsync(batchWrapper, false).ConfigureAwait(false);
    }

    public async Task<(bool Success, StorageTicket Ticket)> StoreUnifiedCharacterAsync(UnifiedCharacterData characterData)
    {
        var mappedCharacter = BatMap.Mapper.Map<UnifiedCharacterData, DomainCharacter>(characterData);
        int characterId = mappedCharacter.Id;
        // The label joins id and name, e.g. id 7 and name "A" give "7 - A"; the id also becomes
        // the ticket's numeric id.
        string ticketId = $"{mappedCharacter.Id} - {mappedCharacter.Name}";
        DataTypes dataType = DataTypes.Character;
        DataProviders dataProvider = mappedCharacter.Provider;
        IEntity entityObj = mappedCharacter;
        var entityHandlerMethod = _globalCache.SaveCharacterAsync;
        var ticket = new StorageTicket(characterId, ticketId, dataType, dataProvider, entityObj, entityHandlerMethod);

        bool result = await AddTicketAsync(ticket).ConfigureAwait(false);

        return (result, ticket);
    }

    public async Task<(bool Success, StorageTicket Ticket)> StoreUnifiedCharacterBatchAsync(List<UnifiedCharacterData> batchToStore)
    {
        var mappedBatch = BatMap.Mapper.Map<UnifiedCharacterData, DomainCharacter>(batchToStore);
        string ticketId = $"Store batch with {batchToStore.Count}";
        var entities = mappedBatch.Select(x => (IEntity)x).ToList();

        // As with the other unified batches, the provider is taken from the first element and an
        // empty list throws here.
        var ticket = new StorageTicket(0, ticketId,
            DataTypes.Character, batchToStore[0].Provider.MapFromMisakaNetworkProvider(),
            new DomainBatchStorageModel(entities),
            _globalCache.SaveCharacterBatchAsync);

        bool result = await AddTicketAsync(ticket).ConfigureAwait(false);

        // Explicitly clear the entity list after addition to prevent memory leaks
        entities.Clear();

        return (result, ticket);
    }

    public async Task<(bool Success, StorageTicket Ticket)> StoreUnifiedImageBatchAsync(List<UnifiedImage> batchToStore)
    {
        var mappedBatch = BatMap.Mapper.Map<UnifiedImage, ImageData>(batchToStore);
        // The label adds "images" so image batches can be told apart from other batches, while the
        // ticket's data type is set to Anime.
        string ticketId = $"Store batch with {batchToStore.Count} images";
        var entities = mappedBatch.Select(x => (IEntity)x).ToList();

        var ticket = new StorageTicket(0, ticketId,
            DataTypes.Anime, batchToStore[0].Provider.MapFromMisakaNetworkProvider(),
            new DomainBatchStorageModel(entities),
            _globalCache.SaveImageBatchAsync);

        bool success = await AddTicketAsync(ticket).ConfigureAwait(false);

        // Explicitly clear the entity list after addition to prevent memory leaks
        entities.Clear();

        return (success, ticket);
    }

    public async Task<(bool Success, StorageTicket Ticket)> StoreUnifiedSeiyuuAsync(UnifiedSeiyuuData seiyuuData)
    {
        // Single seiyuu follow the same pattern as characters: id and name build the label, and
        // the mapped entity is saved through the global cache.
        var mappedSeiyuu = BatMap.Mapper.Map<UnifiedSeiyuuData, DomainSeiyuu>(seiyuuData);
        int seiyuuId = mappedSeiyuu.Id;
        string ticketId = $"{mappedSeiyuu.Id} - {mappedSeiyuu.Name}";
        DataTypes dataType = DataTypes.Seiyuu;
        DataProviders dataProvider = mappedSeiyuu.Provider;
        IEntity entityObj = mappedSeiyuu;
        var entityHandlerMethod = _globalCache.SaveSeiyuuAsync;

        var ticket = new StorageTicket(seiyuuId, ticketId, dataType, dataProvider, entityObj, entityHandlerMethod);

        bool result = await AddTicketAsync(ticket).ConfigureAwait(false);

        return (result, ticket);
    }

    public async Task<(bool Success, StorageTicket Ticket)> StoreUnifiedSeiyuuBatchAsync(List<UnifiedSeiyuuData> batchToStore)
    {
        var mappedBatch = BatMap.Mapper.Map<UnifiedSeiyuuData, DomainSeiyuu>(batchToStore);
        string ticketId = $"Store batch with {batchToStore.Count}";
        var entities = mappedBatch.Select(x => (IEntity)x).ToList();

        // Uses id 0 and the first element's provider like the other batch paths; the handler
        // receives the DomainBatchStorageModel, not the individual entities.
        var ticket = new StorageTicket(0, ticketId,
            DataTypes.Seiyuu, batchToStore[0].Provider.MapFromMisakaNetworkProvider(),
            new DomainBatchStorageModel(entities),
            _globalCache.SaveSeiyuuBatchAsync);

        bool result = await AddTicketAsync(ticket).ConfigureAwait(false);

        // Explicitly clear the entity list after addition to prevent memory leaks
        entities.Clear();

        return (result, ticket);
    }
}
