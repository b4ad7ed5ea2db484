/*
 * Sends requests to the Misaka network and to the AniDB UDP API as tickets processed through a
 * queue. Each public request method builds a payload holding its inputs and the delegate that
 * performs the call, taken from the Misaka network methods or the AniDB UDP assistant. It wraps
 * that payload in an ApiTicket tagged with data type, provider, item id, target API, priority and
 * direction, and submits it with the base class's AddTicketAsync. Results are then read back from
 * the payload object. AnidbUdp tickets are diverted to a private blocking queue that a background
 * loop started in the constructor works through one at a time, and add-to-list requests raised by
 * the UDP assistant re-enter as new tickets.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Caching;
using NorveRix.Management.Assistants.Anidb;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Factories;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Management.TicketProcessingBase;
using NorveRix.Models;
using NorveRix.Models.Anidb;
using NorveRix.Models.ApiRequests;
using NorveRix.Models.ApiRequests.Payloads;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;
using NorveRix.Models.Shared;
using MisakaNetwork.TransferModels.Anidb;
using MisakaNetwork.TransferModels.Unified;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Managers.Api;

/// <summary>
/// Provides functionalities to manage API calls to different networks via a queue and ticket based system.
/// <br />
/// To see how this operates, please refer to <see cref="TicketProcessingBase{TicketType}" />.
/// </summary>
[AutomaticContainerRegistration(typeof(IApiManager), ServiceReuse.Singleton)]
public sealed class ApiManager : TicketProcessingBase<ApiTicket>, IApiManager
{
    /// <summary>
    /// Holds only AnidbUdp tickets, kept apart from the base class queue. BlockingCollection's
    /// default backing store is a ConcurrentQueue, so tickets leave in the order they were added
    /// and are not reordered by priority here.
    /// </summary>
    private readonly BlockingCollection<ApiTicket> _anidbTicketQueue;
    /// <summary>
    /// Supplies the delegates that AniDB payloads call (add to list, file details, vote) and raises
    /// AddFileToListRequest, which this class turns into new tickets.
    /// </summary>
    private readonly IAnidbUdpAssistant _anidbUdpAssistant;
    private readonly DispatcherQueueHelper _dispatcherQueueHelper;
    /// <summary>
    /// Looked up by MisakaNetworkRequestType to get the push or pull delegate stored in each Misaka
    /// network payload.
    /// </summary>
    private readonly IMisakaNetworkMethods _misakaNetworkMethods;

    /// <summary>
    /// Manages API calls to different networks via a queue and ticket based system.
    /// <br />
    /// To see how this operates, please refer to <see cref="TicketProcessingBase{TicketType}" />.
    /// </summary>
    public ApiManager(ILogger logger, IMisakaNetworkMethods misakaNetworkMethods,
        ISettingManager settingManager, DispatcherQueueHelper dispatcherQueueHelper,
        IAnidbUdpAssistant anidbUdpAssistant)
        : base(logger.ForContext<ApiManager>(), settingManager, nameof(ApiManager), dispatcherQueueHelper)
    {
        _misakaNetworkMethods = misakaNetworkMethods;
        _dispatcherQueueHelper = dispatcherQueueHelper;
        _anidbUdpAssistant = anidbUdpAssistant;
        // From here on, every AddFileToListRequest raised by the assistant becomes an add-file
        // ticket through AnidbUdpAssistantOnAddFileToListRequest.
        _anidbUdpAssistant.AddFileToListRequest += AnidbUdpAssistantOnAddFileToListRequest;
        // Must exist before the consumer loop below starts, because that loop takes from this
        // collection immediately.
        _anidbTicketQueue = new BlockingCollection<ApiTicket>();
        // Starts the single consumer for the UDP queue on the thread pool. The task is not stored,
        // and it runs until ProcessingCancellationToken is cancelled.
        Task.Run(ExecuteUdpTicketsAsync);
    }

    /// <inheritdoc />
    public override ValueTask DisposeAsync()
    {
        // Disposes the UDP queue first, then lets the base class release its own resources.
        _anidbTicketQueue.Dispose();
        return base.DisposeAsync();
    }

    /// <inheritdoc />
    protected override void AddTicketToQueue(ApiTicket ticket)
    {
        // Routing is decided only by ticket.Api. AnidbUdp goes to the private queue and is handled
        // by ExecuteUdpTicketsAsync; every other API goes through the base class queue. Add takes
        // the processing token, so it throws OperationCanceledException once processing has been
        // cancelled.
        if (ticket.Api == ApiToAccess.AnidbUdp)
            _anidbTicketQueue.Add(ticket, ProcessingCancellationToken);
        else
            base.AddTicketToQueue(ticket);
    }

    /// <inheritdoc />
    public async Task<bool> AddFileToAnidbListAsync(TicketPriority priority, string ed2K, long size, bool? edit, AnidbUdpFileState state,
        bool? watched, DateTime? watchDate, string description)
    {
        // The nullable edit and watched flags and the watch date are passed unchanged to the
        // payload. The assistant's AddToMyListAsync is the call made when the ticket runs.
        var payload = new AnidbFileAddPayload(ed2K, size, edit, state, watched, watchDate, _anidbUdpAssistant.AddToMyListAsync);
        // Item id 0 means OpenTicketExistsFor cannot find this ticket by a file or entry id.
        var ticket = new ApiTicket(DataTypes.File, DataProviders.Anidb, 0,
            ApiToAccess.AnidbUdp, priority, TicketDirection.Push, description, payload);

        // The returned bool is whatever AddTicketAsync reports for this ticket; no output is read
        // from the payload here.
        return await AddTicketAsync(ticket).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public bool OpenTicketExistsFor(DataProviders provider, DataTypes dataType, int entryId)
    {
        // A ticket counts as open in Created, Queued or Processing; tickets in any other state are
        // ignored. Batch tickets are created with item id 0, so a query with entryId 0 matches any
        // open batch ticket of that provider and data type.
        return TicketCollection.Any(x => x.Provider == provider &&
                                         x.DataType == dataType &&
                                         x.ItemId == entryId &&
                                         (x.TicketStatus == TicketState.Created ||
                                          x.TicketStatus == TicketState.Queued ||
                                          x.TicketStatus == TicketState.Processing));
    }

    /// <inheritdoc />
    public async Task<bool> PushMappingBatchToTheMisakaNetworkAsync(List<UnifiedAnimeMapping> mappingsToPush, DataProviders provider,
        TicketPriority priority, string description)
    {
        // Uses the plural PushProviderAnimeMappings delegate, and the ticket carries item id 0
        // because it covers the whole list.
        var payload = new MisakaNetworkBatchPushPayload<UnifiedAnimeMapping>(provider, mappingsToPush,
            _misakaNetworkMethods.RetrievePushFunction(MisakaNetworkRequestType.PushProviderAnimeMappings));
        var ticket = new ApiTicket(DataTypes.Mapping, provider, 0, ApiToAccess.MisakaNetwork, priority, TicketDirection.Push,
            description, payload);

        return await AddTicketAsync(ticket).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<bool> PushMappingToTheMisakaNetworkAsync(UnifiedAnimeMapping mappingToPush, DataProviders provider,
        TicketPriority priority, string description)
    {
        // A single mapping is sent through the same batch payload type, wrapped in a one-element
        // collection, but with the singular PushProviderAnimeMapping delegate.
        var payload = new MisakaNetworkBatchPushPayload<UnifiedAnimeMapping>(provider, [mappingToPush],
            _misakaNetworkMethods.RetrievePushFunction(MisakaNetworkRequestType.PushProviderAnimeMapping));
        // Unlike the batch push, the ticket carries mappingToPush.ProviderId, so
        // OpenTicketExistsFor(provider, Mapping, that id) can detect a pending push.
        var ticket = new ApiTicket(DataTypes.Mapping, provider, mappingToPush.ProviderId, ApiToAccess.MisakaNetwork, priority, TicketDirection.Push,
            description, payload);

        return await AddTicketAsync(ticket).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<(bool HasSucceeded, List<int>? TitleIds)> RetrieveAnidbTitleIdsRequiringUpdateFromMisakaNetworkAsync(DataProviders provider,
        DateTime lastUpdate, TicketPriority priority, string description)
    {
        // The payload receives the caller's provider but asks for UpdatedAnidbTitles, and the
        // ticket is typed as Titles.
        var payload = new MisakaNetworkBatchIdsToUpdatePayload(provider, lastUpdate,
            _misakaNetworkMethods.RetrievePullFunction(MisakaNetworkRequestType.UpdatedAnidbTitles));
        var ticket = new ApiTicket(DataTypes.Titles, provider, 0, ApiToAccess.MisakaNetwork, priority, TicketDirection.Pull,
            description, payload);

        var result = await AddTicketAsync(ticket).ConfigureAwait(false);
        // IdsToUpdate is read from the payload after AddTicketAsync returns. The tuple declares it
        // nullable, so callers need to check both HasSucceeded and the list.
        return new ValueTuple<bool, List<int>>(result, payload.IdsToUpdate);
    }

    /// <inheritdoc />
    public async Task<bool> RetrieveAnimeFromMisakaNetwork(DataProviders provider, int animeId, TicketPriority priority, string description,
        bool ignoreCache)
    {
        // ignoreCache is only forwarded in the payload. This method returns just the success flag
        // and exposes no anime data from the payload.
        var payload = new MisakaNetworkAnimePayload(provider, animeId, ignoreCache, _misakaNetworkMethods.RetrievePullFunction(MisakaNetworkRequestType.GetAnimeData));
        // Tagged with the real animeId, so OpenTicketExistsFor(provider, Anime, animeId) sees this
        // request while it is open.
        var ticket = new ApiTicket(DataTypes.Anime, provider, animeId, ApiToAccess.MisakaNetwork, priority, TicketDirection.Pull, description, payload);

        return await AddTicketAsync(ticket).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<(bool HasSucceeded, List<int>? EntryIds)> RetrieveAnimeIdsRequiringMappingUpdateFromMisakaNetworkAsync(DataProviders provider,
        DateTime lastUpdate, TicketPriority priority, string description)
    {
        // Differs from the anime id query only by the Mapping data type and the GetAnimeMappingIds
        // request type; the result is read from IdsToUpdate the same way.
        var payload = new MisakaNetworkBatchIdsToUpdatePayload(provider, lastUpdate,
            _misakaNetworkMethods.RetrievePullFunction(MisakaNetworkRequestType.GetAnimeMappingIds));
        var ticket = new ApiTicket(DataTypes.Mapping, provider, 0, ApiToAccess.MisakaNetwork, priority, TicketDirection.Pull,
            description, payload);

        var result = await AddTicketAsync(ticket).ConfigureAwait(false);
        return new ValueTuple<bool, List<int>>(result, payload.IdsToUpdate);
    }

    /// <inheritdoc />
    public async Task<(bool HasSucceeded, List<int>? EntryIds)> RetrieveAnimeIdsRequiringUpdateFromMisakaNetworkAsync(DataProviders provider,
        DateTime lastUpdate, TicketPriority priority, string description)
    {
        // Same id query as the other id methods, using GetAnimeBatchIds and the Anime data type.
        var payload = new MisakaNetworkBatchIdsToUpdatePayload(provider, lastUpdate,
            _misakaNetworkMethods.RetrievePullFunction(MisakaNetworkRequestType.GetAnimeBatchIds));
        var ticket = new ApiTicket(DataTypes.Anime, provider, 0, ApiToAccess.MisakaNetwork, priority, TicketDirection.Pull,
            description, payload);

        var result = await AddTicketAsync(ticket).ConfigureAwait(false);
        return new ValueTuple<bool, List<int>>(result, payload.IdsToUpdate);
    }

    /// <inheritdoc />
    public async Task<(bool HasSucceeded, List<AnidbAnimeTitles>? AnimeTitles)> RetrieveBatchAnidbTitlesFromMisakaNetworkAsync(List<int> idsToRequest,
        TicketPriority priority, string description)
    {
        // Title batches always use Anidb as the provider, whatever provider the caller works
        // with.
        var payload = new MisakaNetworkBatchUpdatePayload<AnidbAnimeTitles>(DataProviders.Anidb, idsToRequest,
            _misakaNetworkMethods.RetrievePullFunction(MisakaNetworkRequestType.GetAnidbTitleBatch));
        // Provider is set to Anidb on both payload and ticket, so OpenTicketExistsFor must be
        // queried with Anidb to match it.
        var ticket = new ApiTicket(DataTypes.Titles, DataProviders.Anidb, 0, ApiToAccess.MisakaNetwork, priority, TicketDirection.Pull,
            description, payload);

        var result = await AddTicketAsync(ticket).ConfigureAwait(false);
        // UpdatedEntries carries the titles that were pulled and may be null; HasSucceeded comes
        // from AddTicketAsync.
        return new ValueTuple<bool, List<AnidbAnimeTitles>>(result, payload.UpdatedEntries);
    }

    /// <inheritdoc />
    public async Task<(bool HasSucceeded, List<UnifiedAnimeData>? AnimeEntries)> RetrieveBatchAnimeEntriesFromMisakaNetworkAsync(DataProviders provider,
        List<int> idsToRequest, TicketPriority priority, string description)
    {
        // idsToRequest is passed to the payload as it stands; this method does no batching or
        // splitting of the list.
        var payload = new MisakaNetworkBatchUpdatePayload<UnifiedAnimeData>(provider, idsToRequest,
            _misakaNetworkMethods.RetrievePullFunction(MisakaNetworkRequestType.BatchAnimeData));
        var ticket = new ApiTicket(DataTypes.Anime, provider, 0, ApiToAccess.MisakaNetwork, priority, TicketDirection.Pull,
            description, payload);

        var result = await AddTicketAsync(ticket).ConfigureAwait(false);
        return new ValueTuple<bool, List<UnifiedAnimeData>>(result, payload.UpdatedEntries);
    }

    /// <inheritdoc />
    public async Task<(bool HasSucceeded, List<UnifiedAnimeMapping>? Mappings)> RetrieveBatchAnimeMappingEntriesFromMisakaNetworkAsync(DataProviders provider,
        List<int> idsToRequest, TicketPriority priority, string description)
    {
        // Same batch pattern as anime entries, using BatchAnimeMappingData and the Mapping data
        // type.
        var payload = new MisakaNetworkBatchUpdatePayload<UnifiedAnimeMapping>(provider, idsToRequest,
            _misakaNetworkMethods.RetrievePullFunction(MisakaNetworkRequestType.BatchAnimeMappingData));
        var ticket = new ApiTicket(DataTypes.Mapping, provider, 0, ApiToAccess.MisakaNetwork, priority, TicketDirection.Pull,
            description, payload);

        var result = await AddTicketAsync(ticket).ConfigureAwait(false);
        return new ValueTuple<bool, List<UnifiedAnimeMapping>>(result, payload.UpdatedEntries);
    }

    /// <inheritdoc />
    public async Task<(bool HasSucceeded, List<UnifiedCharacterData>? CharacterEntries)> RetrieveBatchCharacterEntriesFromMisakaNetworkAsync(DataProviders provider,
        List<int> idsToRequest, TicketPriority priority, string description)
    {
        // Batch pull of character data with BatchCharacterData; the entries come back through
        // payload.UpdatedEntries.
        var payload = new MisakaNetworkBatchUpdatePayload<UnifiedCharacterData>(provider, idsToRequest,
            _misakaNetworkMethods.RetrievePullFunction(MisakaNetworkRequestType.BatchCharacterData));
        var ticket = new ApiTicket(DataTypes.Character, provider, 0, ApiToAccess.MisakaNetwork, priority, TicketDirection.Pull,
            description, payload);

        var result = await AddTicketAsync(ticket).ConfigureAwait(false);
        return new ValueTuple<bool, List<UnifiedCharacterData>>(result, payload.UpdatedEntries);
    }

    /// <inheritdoc />
    public async Task<(bool HasSucceeded, List<UnifiedImage>? Images)> RetrieveBatchImagesFromMisakaNetworkAsync(DataProviders provider, DataTypes dataType,
        List<int> idsToRequest, TicketPriority priority, string description)
    {
        // This is the only batch payload built with a data type; dataType is also the ticket's
        // data type, so image tickets are tagged with the caller's type.
        var payload = new MisakaNetworkBatchUpdatePayload<UnifiedImage>(provider, dataType, idsToRequest,
            _misakaNetworkMethods.RetrievePullFunction(MisakaNetworkRequestType.BatchImageData));
        var ticket = new ApiTicket(dataType, provider, 0, ApiToAccess.MisakaNetwork, priority, TicketDirection.Pull,
            description, payload);

        var result = await AddTicketAsync(ticket).ConfigureAwait(false);
        return new ValueTuple<bool, List<UnifiedImage>>(result, payload.UpdatedEntries);
    }

    /// <inheritdoc />
    public async Task<(bool HasSucceeded, List<UnifiedSeiyuuData>? SeiyuuEntries)> RetrieveBatchSeiyuuEntriesFromMisakaNetworkAsync(DataProviders provider,
        List<int> idsToRequest, TicketPriority priority, string description)
    {
        // Batch pull of seiyuu data with BatchSeiyuuData, typed as Seiyuu on the ticket.
        var payload = new MisakaNetworkBatchUpdatePayload<UnifiedSeiyuuData>(provider, idsToRequest,
            _misakaNetworkMethods.RetrievePullFunction(MisakaNetworkRequestType.BatchSeiyuuData));
        var ticket = new ApiTicket(DataTypes.Seiyuu, provider, 0, ApiToAccess.MisakaNetwork, priority, TicketDirection.Pull,
            description, payload);

        var result = await AddTicketAsync(ticket).ConfigureAwait(false);
        return new ValueTuple<bool, List<UnifiedSeiyuuData>>(result, payload.UpdatedEntries);
    }

    /// <inheritdoc />
    public async Task<(bool HasSucceeded, List<int>? CharacterIds)> RetrieveCharacterIdsRequiringUpdateFromMisakaNetworkAsync(DataProviders provider,
        DateTime lastUpdate, TicketPriority priority, string description)
    {
        // Character id query with GetCharacterBatchIds; the ids come back through
        // payload.IdsToUpdate.
        var payload = new MisakaNetworkBatchIdsToUpdatePayload(provider, lastUpdate,
            _misakaNetworkMethods.RetrievePullFunction(MisakaNetworkRequestType.GetCharacterBatchIds));
        var ticket = new ApiTicket(DataTypes.Character, provider, 0, ApiToAccess.MisakaNetwork, priority, TicketDirection.Pull,
            description, payload);

        var result = await AddTicketAsync(ticket).ConfigureAwait(false);
        return new ValueTuple<bool, List<int>>(result, payload.IdsToUpdate);
    }

    /// <inheritdoc />
    public async Task<(bool HasSucceeded, AnidbEpisode? Episode, string? Error)> RetrieveFileDetailFromAnidbAsync(TicketPriority priority,
        string ed2K, long size, string description)
    {
        // The payload calls the assistant's RetrieveFileDetailsAsync, identified by the ed2k hash
        // and the file size.
        var payload = new AnidbFileRetrievalPayload(ed2K, size, _anidbUdpAssistant.RetrieveFileDetailsAsync);
        // Always created with Immediate priority, whatever priority is passed in. Its AnidbUdp
        // target routes it to the private FIFO queue.
        var ticket = new ApiTicket(DataTypes.File, DataProviders.Anidb, 0, ApiToAccess.AnidbUdp, TicketPriority.Immediate,
            TicketDirection.Pull, description, payload);

        var result = await AddTicketAsync(ticket).ConfigureAwait(false);
        // Besides the success flag, returns the episode and any error text the payload holds after
        // AddTicketAsync returns.
        return new ValueTuple<bool, AnidbEpisode, string>(result, payload.Episode, payload.ErrorDetails);
    }

    /// <inheritdoc />
    public async Task<(bool HasSucceeded, UnifiedImage? ImageData)> RetrieveImageFromMisakaNetworkAsync(int entryId, DataProviders provider,
        DataTypes dataType, TicketPriority priority, string description)
    {
        // Single-image pull with GetImage. entryId is used for both the payload and the ticket's
        // item id.
        var payload = new MisakaNetworkImagePayload(entryId, provider, dataType,
            _misakaNetworkMethods.RetrievePullFunction(MisakaNetworkRequestType.GetImage));
        var ticket = new ApiTicket(dataType, provider, entryId, ApiToAccess.MisakaNetwork, priority, TicketDirection.Pull,
            description, payload);

        var result = await AddTicketAsync(ticket).ConfigureAwait(false);
        return new ValueTuple<bool, UnifiedImage>(result, payload.Image);
    }

    /// <inheritdoc />
    public async Task<(bool HasSucceeded, List<int>? ImageIds)> RetrieveImageIdsRequiringUpdateFromMisakaNetworkAsync(DataProviders provider,
        DataTypes dataType, DateTime lastUpdate, TicketPriority priority, string description)
    {
        // Image id query that also carries dataType, like the image batch pull; the ticket uses
        // the same dataType.
        var payload = new MisakaNetworkBatchIdsToUpdatePayload(provider, dataType, lastUpdate,
            _misakaNetworkMethods.RetrievePullFunction(MisakaNetworkRequestType.GetImageBatchIds));
        var ticket = new ApiTicket(dataType, provider, 0, ApiToAccess.MisakaNetwork, priority, TicketDirection.Pull,
            description, payload);

        var result = await AddTicketAsync(ticket).ConfigureAwait(false);
        return new ValueTuple<bool, List<int>>(result, payload.IdsToUpdate);
    }

    /// <inheritdoc />
    public async Task<(bool HasSucceeded, List<int>? SeiyuuIds)> RetrieveSeiyuuIdsRequiringUpdateFromMisakaNetworkAsync(DataProviders provider,
        DateTime lastUpdate, TicketPriority priority, string description)
    {
        // Seiyuu id query with GetSeiyuuBatchIds, using the same pattern as the character id
        // query.
        var payload = new MisakaNetworkBatchIdsToUpdatePayload(provider, lastUpdate,
            _misakaNetworkMethods.RetrievePullFunction(MisakaNetworkRequestType.GetSeiyuuBatchIds));
        var ticket = new ApiTicket(DataTypes.Seiyuu, provider, 0, ApiToAccess.MisakaNetwork, priority, TicketDirection.Pull,
            description, payload);

        var result = await AddTicketAsync(ticket).ConfigureAwait(false);
        return new ValueTuple<bool, List<int>>(result, payload.IdsToUpdate);
    }

    /// <inheritdoc />
    public async Task<bool> VoteForAnidbEntryAsync(TicketPriority priority, int entryId, int vote, string description)
    {
        // The vote is run by the assistant's PermaVoteForShowAsync with the given entry id and
        // vote value.
        var payload = new AnidbVotePayload(entryId, vote, _anidbUdpAssistant.PermaVoteForShowAsync);
        // Votes reuse the file-push data type and carry the entry id, so OpenTicketExistsFor with
        // File and that id also matches a pending vote.
        var ticket = new ApiTicket(DataTypes.File, DataProviders.Anidb, entryId, ApiToAccess.AnidbUdp,
            priority, TicketDirection.Push, description, payload);

        return await AddTicketAsync(ticket).ConfigureAwait(false);
    }

    /// <summary>
    /// Event handler with a void result, so the returned task is not awaited and its success flag
    /// is dropped. Edit, watched and watch date are passed as null, while priority, hash, size and
    /// state come from the request.
    /// </summary>
    private void AnidbUdpAssistantOnAddFileToListRequest(object? sender, PushbackRequest args) =>
        AddFileToAnidbListAsync(args.Priority, args.Ed2K, args.Size, null, args.State, null, null,
            "Adding file to user's list");

    /// <summary>
    /// Single consumer for the UDP queue, so AniDB UDP tickets run strictly one after another and
    /// never overlap.
    /// </summary>
    private async Task ExecuteUdpTicketsAsync()
    {
        // The token is checked on each pass, but a cancellation while Take is waiting makes Take
        // throw OperationCanceledException outside the try block, which ends the loop and the
        // task.
        while (!ProcessingCancellationToken.IsCancellationRequested)
        {
            // Blocks until a ticket is queued or the processing token is cancelled.
            var ticketToProcess = _anidbTicketQueue.Take(ProcessingCancellationToken);
            try
            {
                // Awaited before the next Take, which keeps the UDP calls serialized.
                await ticketToProcess.ExecuteAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // The exception is logged with the ticket id, and the loop carries on with the
                // next ticket instead of stopping.
                Logger.Error(e, "An error occured while executing AniDB UDP ticket {TicketId}",
                    ticketToProcess.TicketId);
                // The ticket gets a generic failure message; the full exception details are only
                // in the log.
                ticketToProcess.FailTicket(
                    "An error occured while trying to process the ticket. See the log for more details.");
            }
            finally
            {
                // Runs for every ticket taken from the queue, whether it succeeded or failed, so
                // completion is always reported.
                InvokeProcessingCompleted(ticketToProcess);
            }
        }
    }
}
