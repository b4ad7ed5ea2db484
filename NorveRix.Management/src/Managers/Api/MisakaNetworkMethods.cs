/*
 * Maps each network request type to an async handler that calls a named hub method through the
 * network manager and writes the outcome onto the payload it was given. At construction,
 * reflection finds this class's methods that carry the request attribute and binds each one as a
 * delegate into a pull or a push dictionary, keyed by request type. Callers fetch a delegate with
 * RetrievePullFunction or RetrievePushFunction and invoke it with a payload. Each handler casts
 * the payload to the concrete type it expects and defines a local function that does the hub call.
 * It then passes both to a shared wrapper that turns null payloads and exceptions into a false
 * result. Results go back on the payload as ids, appended entries, an image or error text, and
 * only the single-anime handler persists data through the storage manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.ApiRequests.Payloads;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Interfaces;
using MisakaNetwork.TransferModels.Anidb;
using MisakaNetwork.TransferModels.Enumerations;
using MisakaNetwork.TransferModels.Unified;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Managers.Api;

/// <summary>
/// Registered for IMisakaNetworkMethods with singleton reuse, so the container hands out one shared
/// instance and the reflection scan in the constructor runs once per container.
/// </summary>
[AutomaticContainerRegistration(typeof(IMisakaNetworkMethods), ServiceReuse.Singleton)]
internal sealed class MisakaNetworkMethods : IMisakaNetworkMethods
{
    #region Variables

    private readonly ILogger _logger;
    private readonly IMisakaNetworkManager _misakaNetworkManager;
    /// <summary>
    /// Filled only by SetupDictionary during construction and only read afterwards. A request type
    /// can appear at most once per direction, because Dictionary.Add rejects duplicates.
    /// </summary>
    private readonly Dictionary<MisakaNetworkRequestType, Func<IApiPayload, Task<bool>>> _pullFunctions;
    private readonly Dictionary<MisakaNetworkRequestType, Func<IApiPayload, Task<bool>>> _pushFunctions;
    private readonly IStorageManager _storageManager;

    #endregion

    #region Private Methods

    /// <summary>
    /// Shared wrapper used by every handler, so the caller always gets a bool and never an
    /// exception. A null payload returns false with a warning. An exception is logged and returns
    /// false, and it may also be recorded on the payload as a FileTransferFailed strategy plus the
    /// exception message.
    /// </summary>
    private async Task<bool> ProcessRequestFuncWithErrorHandlingAsync<T>(T payload, Func<T, Task<bool>> processingFunc)
        where T : class, IApiPayload
    {
        try
        {
            // Null here means the caller passed null or the handler's `as` cast did not match. For
            // example, handing a MisakaNetworkAnimePayload to GetImageAsync casts to null and ends
            // here without any hub call.
            if (payload == null)
            {
                _logger.Warning("Cannot execute as the payload is null.");
                return false;
            }

            return await processingFunc(payload);
        }
        catch (Exception ex)
        {
            // Error text already on the payload wins. For example, GetAnimeDataAsync sets
            // ErrorDetails from the received anime before storing it. If storage then throws, the
            // exception message is not recorded and the strategy keeps the received value. It is
            // only logged.
            if (payload != null && string.IsNullOrEmpty(payload.ErrorDetails))
            {
                payload.RetrievalStrategy = RetrievalStrategy.FileTransferFailed;
                payload.ErrorDetails = ex.Message;
            }

            _logger.Error(ex, "Error occurred while processing request");
            return false;
        }
    }

    /// <summary>
    /// GetRuntimeMethods includes private methods, which is how the private handlers below are
    /// found. Each match must fit Func&lt;IApiPayload, Task&lt;bool&gt;&gt;, or CreateDelegate
    /// throws and construction fails. A second handler for the same request type and direction
    /// makes Add throw as well. Attributes with any other direction are skipped.
    /// </summary>
    private void SetupDictionary()
    {
        var methods = GetType()
            .GetRuntimeMethods()
            .Where(x => x.GetCustomAttributes().Any(z => z is MisakaNetworkRequestAttribute))
            .ToList();

        foreach (var methodInfo in methods)
        {
            var attribute = methodInfo.GetCustomAttribute<MisakaNetworkRequestAttribute>();

            if (attribute == null) continue;

            switch (attribute.Direction)
            {
                case TicketDirection.Pull:
                {
                    // The delegate is bound to this instance, so the handler can reach the
                    // manager, storage and logger fields when it is invoked later.
                    var returnedDelegate =
                        (Func<IApiPayload, Task<bool>>)Delegate.CreateDelegate(typeof(Func<IApiPayload, Task<bool>>),
                            this, methodInfo);
                    _pullFunctions.Add(attribute.RequestType, returnedDelegate);

                    break;
                }

                case TicketDirection.Push:
                {
                    var returnedDelegate =
                        (Func<IApiPayload, Task<bool>>)Delegate.CreateDelegate(typeof(Func<IApiPayload, Task<bool>>),
                            this, methodInfo);
                    _pushFunctions.Add(attribute.RequestType, returnedDelegate);

                    break;
                }
            }
        }
    }

    #endregion

    #region Constructor

    /// <summary>
    /// The dictionaries must exist before SetupDictionary runs, since it adds into them. The logger
    /// is given this class as its context, so entries can be traced to it.
    /// </summary>
    public MisakaNetworkMethods(ILogger logger, IMisakaNetworkManager misakaNetworkManager,
        IStorageManager storageManager)
    {
        _misakaNetworkManager = misakaNetworkManager;
        _storageManager = storageManager;
        _logger = logger.ForContext<MisakaNetworkMethods>();
        _pullFunctions = new Dictionary<MisakaNetworkRequestType, Func<IApiPayload, Task<bool>>>();
        _pushFunctions = new Dictionary<MisakaNetworkRequestType, Func<IApiPayload, Task<bool>>>();
        SetupDictionary();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// TryGetValue leaves method null on a miss, and the null-coalescing throw turns that into a
    /// KeyNotFoundException naming the request type. This method therefore never returns null.
    /// </summary>
    public Func<IApiPayload, Task<bool>> RetrievePullFunction(MisakaNetworkRequestType requestType)
    {
        _pullFunctions.TryGetValue(requestType, out var method);
        return method ??
               throw new KeyNotFoundException($"Could not locate the key {requestType} in the pull function dictionary");
    }

    /// <summary>
    /// Same lookup as RetrievePullFunction, but against the push dictionary. A type registered only
    /// for pull is not found here.
    /// </summary>
    public Func<IApiPayload, Task<bool>> RetrievePushFunction(MisakaNetworkRequestType requestType)
    {
        _pushFunctions.TryGetValue(requestType, out var method);
        return method ??
               throw new KeyNotFoundException($"Could not locate the key {requestType} in the push function dictionary");
    }

    #region Pull Methods

    //Pull Api Methods

    [MisakaNetworkRequest(MisakaNetworkRequestType.GetAnidbTitleBatch, TicketDirection.Pull)]
    private async Task<bool> GetAnidbTitleBatchAsync(IApiPayload payload)
    {
        // Receives the already cast, non-null payload. Unlike the other batch calls, this one
        // sends only the id list with no provider argument.
        async Task<bool> Func(MisakaNetworkBatchUpdatePayload<AnidbAnimeTitles> methodPayload)
        {
            var retrievedRows = await _misakaNetworkManager.InvokeMethodOnHubAsync<List<AnidbAnimeTitles>?>(
                    MisakaNetworkRequestStrings.RetrieveUpdatedTitles,
                    methodPayload.IdsToUpdate)
                .ConfigureAwait(false);

            // A null reply means the hub sent nothing. The payload gets the shared no-data text,
            // and the false result reaches the caller through the wrapper.
            if (retrievedRows is null)
            {
                _logger.Error("An error occurred while retrieving AniDB title batch from the MisakaNetwork. No data was received");
                methodPayload.ErrorDetails = StaticStrings.NoDataReceived;
                return false;
            }

            // Rows are appended, so entries already in UpdatedEntries stay. No per-row failure
            // filtering is done for titles.
            methodPayload.UpdatedEntries.AddRange(retrievedRows);
            return true;
        }

        return await ProcessRequestFuncWithErrorHandlingAsync(payload as MisakaNetworkBatchUpdatePayload<AnidbAnimeTitles>, Func)
            .ConfigureAwait(false);
    }

    [MisakaNetworkRequest(MisakaNetworkRequestType.BatchAnimeData, TicketDirection.Pull)]
    private async Task<bool> GetAnimeBatchAsync(IApiPayload payload)
    {
        async Task<bool> Func(MisakaNetworkBatchUpdatePayload<UnifiedAnimeData> methodPayload)
        {
            var data = await _misakaNetworkManager.InvokeMethodOnHubAsync<List<UnifiedAnimeData>?>(
                    MisakaNetworkRequestStrings.RetrieveAnimeBatch,
                    methodPayload.IdsToUpdate, methodPayload.Provider.MapToMisakaNetworkProvider())
                .ConfigureAwait(false);

            if (data is null)
            {
                _logger.Error("An error occurred while retrieving anime batch from the MisakaNetwork. No data was received");
                methodPayload.ErrorDetails = StaticStrings.NoDataReceived;
                return false;
            }

            // Entries whose strategy marks a failed retrieval or transfer are dropped from the
            // result but do not fail the call. For example, 10 returned entries with 2 failed log
            // a warning with count 2, append 8 and return true.
            var failedEntries = data
                .Where(x => x.RetrievalStrategy is RetrievalStrategy.FailedDataRetrieval
                    or RetrievalStrategy.FileTransferFailed)
                .ToList();

            if (failedEntries.Count > 0)
                _logger.Warning("{FailedEntries} of the requested batch entries had no data or errors",
                    failedEntries.Count);

            // Except is a set difference, so it also collapses entries that compare equal under
            // the type's own equality. The number appended can therefore be below the count
            // returned minus the failed count.
            methodPayload.UpdatedEntries.AddRange(data.Except(failedEntries));
            return true;
        }

        return await ProcessRequestFuncWithErrorHandlingAsync(payload as MisakaNetworkBatchUpdatePayload<UnifiedAnimeData>, Func)
            .ConfigureAwait(false);
    }

    [MisakaNetworkRequest(MisakaNetworkRequestType.GetAnimeBatchIds, TicketDirection.Pull)]
    private async Task<bool> GetAnimeBatchIdsAsync(IApiPayload payload)
    {
        async Task<bool> Func(MisakaNetworkBatchIdsToUpdatePayload methodPayload)
        {
            // The hub reply is stored directly on the payload. Only null counts as failure, and an
            // empty list still returns true. No ErrorDetails are set when the reply is null.
            methodPayload.IdsToUpdate = await _misakaNetworkManager.InvokeMethodOnHubAsync<List<int>?>(
                    MisakaNetworkRequestStrings.RetrieveUpdatedIds,
                    methodPayload.LastUpdate, methodPayload.Provider.MapToMisakaNetworkProvider())
                .ConfigureAwait(false);

            return methodPayload.IdsToUpdate != null;
        }

        return await ProcessRequestFuncWithErrorHandlingAsync(payload as MisakaNetworkBatchIdsToUpdatePayload, Func)
            .ConfigureAwait(false);
    }

    [MisakaNetworkRequest(MisakaNetworkRequestType.GetAnimeData, TicketDirection.Pull)]
    private async Task<bool> GetAnimeDataAsync(IApiPayload payload)
    {
        async Task<bool> Func(MisakaNetworkAnimePayload methodPayload)
        {
            // Arguments are sent in the order anime id, ignore-cache flag, provider. The hub call
            // takes them positionally, so reordering them changes the request.
            var retrievedAnime =
                await _misakaNetworkManager.InvokeMethodOnHubAsync<UnifiedAnimeData?>(MisakaNetworkRequestStrings
                        .RetrieveAnidbEntry, methodPayload.AnimeId, methodPayload.IgnoreCache,
                        methodPayload.Provider.MapToMisakaNetworkProvider())
                    .ConfigureAwait(false);
            // A null reply is recorded as FailedDataRetrieval with a fixed message. The caller can
            // then tell this case apart from a thrown exception, which becomes FileTransferFailed.
            if (retrievedAnime is null)
            {
                methodPayload.RetrievalStrategy = RetrievalStrategy.FailedDataRetrieval;
                methodPayload.ErrorDetails = "No data was received from the MisakaNetwork for this request";
                return false;
            }

            // The received strategy is copied even when it reports failure. ErrorDetails is always
            // filled, with the entry's notes or else the strategy name, so it is non-empty even
            // after a successful fetch.
            methodPayload.RetrievalStrategy = retrievedAnime.RetrievalStrategy;
            methodPayload.ErrorDetails = string.IsNullOrEmpty(retrievedAnime.Notes)
                ? retrievedAnime.RetrievalStrategy.ToString()
                : retrievedAnime.Notes;

            // Failed entries are returned as false before storage, so nothing partial is
            // persisted. The payload already carries the reason.
            if (retrievedAnime.RetrievalStrategy
                is RetrievalStrategy.FailedDataRetrieval
                or RetrievalStrategy.FileTransferFailed)
                return false;

            // The storage result decides the return value. On failure, the notes-based text is
            // replaced with the ticket's error details, or an empty string when the ticket has
            // none.
            var storageTicket = await _storageManager.StoreUnifiedAnimeAsync(retrievedAnime).ConfigureAwait(false);
            if (!storageTicket.Success)
                methodPayload.ErrorDetails =
                    storageTicket.Ticket.ErrorDetails ?? string.Empty;

            return storageTicket.Success;
        }

        return await ProcessRequestFuncWithErrorHandlingAsync(payload as MisakaNetworkAnimePayload, Func)
            .ConfigureAwait(false);
    }

    [MisakaNetworkRequest(MisakaNetworkRequestType.BatchAnimeMappingData, TicketDirection.Pull)]
    private async Task<bool> GetAnimeMappingBatchAsync(IApiPayload payload)
    {
        async Task<bool> Func(MisakaNetworkBatchUpdatePayload<UnifiedAnimeMapping> methodPayload)
        {
            // Same pattern as the title batch but with the provider argument. Returned mappings
            // are appended without filtering out failed entries.
            var retrievedRows = await _misakaNetworkManager.InvokeMethodOnHubAsync<List<UnifiedAnimeMapping>?>(
                    MisakaNetworkRequestStrings.RetrieveAnimeMappingBatch,
                    methodPayload.IdsToUpdate, methodPayload.Provider.MapToMisakaNetworkProvider())
                .ConfigureAwait(false);

            if (retrievedRows is null)
            {
                _logger.Error("An error occurred while retrieving anime mapping batch from the MisakaNetwork. No data was received");
                methodPayload.ErrorDetails = StaticStrings.NoDataReceived;
                return false;
            }

            methodPayload.UpdatedEntries.AddRange(retrievedRows);
            return true;
        }

        return await ProcessRequestFuncWithErrorHandlingAsync(payload as MisakaNetworkBatchUpdatePayload<UnifiedAnimeMapping>, Func)
            .ConfigureAwait(false);
    }

    [MisakaNetworkRequest(MisakaNetworkRequestType.GetAnimeMappingIds, TicketDirection.Pull)]
    private async Task<bool> GetAnimeMappingIdsAsync(IApiPayload payload)
    {
        async Task<bool> Func(MisakaNetworkBatchIdsToUpdatePayload methodPayload)
        {
            methodPayload.IdsToUpdate = await _misakaNetworkManager.InvokeMethodOnHubAsync<List<int>?>(
                    MisakaNetworkRequestStrings.RetrieveUpdatedAnimeMappingIds,
                    methodPayload.LastUpdate, methodPayload.Provider.MapToMisakaNetworkProvider())
                .ConfigureAwait(false);

            return methodPayload.IdsToUpdate != null;
        }

        return await ProcessRequestFuncWithErrorHandlingAsync(payload as MisakaNetworkBatchIdsToUpdatePayload, Func)
            .ConfigureAwait(false);
    }

    [MisakaNetworkRequest(MisakaNetworkRequestType.BatchCharacterData, TicketDirection.Pull)]
    private async Task<bool> GetCharacterBatchAsync(IApiPayload payload)
    {
        async Task<bool> Func(MisakaNetworkBatchUpdatePayload<UnifiedCharacterData> methodPayload)
        {
            // Same flow as the anime batch: a null reply fails the call, while failed entries are
            // only counted, logged and left out.
            var data = await _misakaNetworkManager.InvokeMethodOnHubAsync<List<UnifiedCharacterData>?>(
                    MisakaNetworkRequestStrings.RetrieveCharacterBatch,
                    methodPayload.IdsToUpdate, methodPayload.Provider.MapToMisakaNetworkProvider())
                .ConfigureAwait(false);

            if (data is null)
            {
                _logger.Error("An error occurred while retrieving character batch from the MisakaNetwork. No data was received");
                methodPayload.ErrorDetails = StaticStrings.NoDataReceived;
                return false;
            }

            var failedEntries = data
                .Where(x => x.RetrievalStrategy is RetrievalStrategy.FailedDataRetrieval
                    or RetrievalStrategy.FileTransferFailed)
                .ToList();

            if (failedEntries.Count > 0)
                _logger.Warning("{FailedEntries} of the requested batch had no data or errors",
                    failedEntries.Count);

            methodPayload.UpdatedEntries.AddRange(data.Except(failedEntries));
            return true;
        }

        return await ProcessRequestFuncWithErrorHandlingAsync(payload as MisakaNetworkBatchUpdatePayload<UnifiedCharacterData>, Func)
            .ConfigureAwait(false);
    }

    [MisakaNetworkRequest(MisakaNetworkRequestType.GetCharacterBatchIds, TicketDirection.Pull)]
    private async Task<bool> GetCharacterIdsAsync(IApiPayload payload)
    {
        async Task<bool> Func(MisakaNetworkBatchIdsToUpdatePayload methodPayload)
        {
            // Same id retrieval as the anime and mapping handlers, using the character hub method.
            // An empty list is a success.
            methodPayload.IdsToUpdate = await _misakaNetworkManager.InvokeMethodOnHubAsync<List<int>?>(
                    MisakaNetworkRequestStrings.RetrieveUpdatedCharacterIds,
                    methodPayload.LastUpdate, methodPayload.Provider.MapToMisakaNetworkProvider())
                .ConfigureAwait(false);

            return methodPayload.IdsToUpdate != null;
        }

        return await ProcessRequestFuncWithErrorHandlingAsync(payload as MisakaNetworkBatchIdsToUpdatePayload, Func)
            .ConfigureAwait(false);
    }

    [MisakaNetworkRequest(MisakaNetworkRequestType.GetImage, TicketDirection.Pull)]
    private async Task<bool> GetImageAsync(IApiPayload payload)
    {
        async Task<bool> Func(MisakaNetworkImagePayload methodPayload)
        {
            // Arguments go in the order entry id, a fixed true, provider, and data type mapped to
            // the unified type. A null reply and a not-found image both return false.
            var requestedImage = await _misakaNetworkManager.InvokeMethodOnHubAsync<UnifiedImage?>(
                    MisakaNetworkRequestStrings.RetrieveImage,
                    methodPayload.EntryId, true, methodPayload.Provider.MapToMisakaNetworkProvider(),
                    methodPayload.DataType.MapToUnifiedType())
                .ConfigureAwait(false);
            if (requestedImage is null)
            {
                methodPayload.ErrorDetails = "No data was received from the MisakaNetwork for this request";
                return false;
            }

            // When the image is reported as not found, the hub's own error message becomes the
            // payload's ErrorDetails. The image is not attached.
            if (requestedImage.ImageFound is false)
            {
                methodPayload.ErrorDetails = requestedImage.ErrorMessage;
                return false;
            }

            // The image is attached only when it was found, so a true result means Image was set
            // by this call.
            methodPayload.Image = requestedImage;
            return true;
        }

        return await ProcessRequestFuncWithErrorHandlingAsync(payload as MisakaNetworkImagePayload, Func)
            .ConfigureAwait(false);
    }

    [MisakaNetworkRequest(MisakaNetworkRequestType.BatchImageData, TicketDirection.Pull)]
    private async Task<bool> GetImageBatchAsync(IApiPayload payload)
    {
        async Task<bool> Func(MisakaNetworkBatchUpdatePayload<UnifiedImage> methodPayload)
        {
            // DataType is nullable and is read through .Value below, so it is checked first. A
            // missing type fails the call without contacting the hub.
            if (methodPayload.DataType is null)
            {
                methodPayload.ErrorDetails = "Data type not provided";
                return false;
            }

            var data = await _misakaNetworkManager.InvokeMethodOnHubAsync<List<UnifiedImage>?>(
                    MisakaNetworkRequestStrings.RetrieveImageBatch,
                    methodPayload.IdsToUpdate, true, methodPayload.Provider.MapToMisakaNetworkProvider(),
                    methodPayload.DataType.Value.MapToUnifiedType())
                .ConfigureAwait(false);

            if (data is null)
            {
                _logger.Error("An error occurred while retrieving image batch form the MisakaNetwork. No data was received");
                methodPayload.ErrorDetails = StaticStrings.NoDataReceived;
                return false;
            }

            // Image entries are judged by ImageFound instead of RetrievalStrategy. Found images
            // are appended through the same Except set difference as the other batches.
            var failedEntries = data
                .Where(x => x.ImageFound is false)
                .ToList();

            if (failedEntries.Count > 0)
                _logger.Warning("{FailedEntries} of the requested batch entries had no data or errors",
                    failedEntries.Count);

            methodPayload.UpdatedEntries.AddRange(data.Except(failedEntries));
            return true;
        }

        return await ProcessRequestFuncWithErrorHandlingAsync(payload as MisakaNetworkBatchUpdatePayload<UnifiedImage>, Func)
            .ConfigureAwait(false);
    }

    [MisakaNetworkRequest(MisakaNetworkRequestType.GetImageBatchIds, TicketDirection.Pull)]
    private async Task<bool> GetImageIdsAsync(IApiPayload payload)
    {
        async Task<bool> Func(MisakaNetworkBatchIdsToUpdatePayload methodPayload)
        {
            if (methodPayload.DataType is null)
            {
                methodPayload.ErrorDetails = "Data type not provided";
                return false;
            }

            // Mapped before the hub call, because DataType has just been checked for null.
            var requestedDataType = methodPayload.DataType.Value.MapToUnifiedType();

            // The argument order differs from the other id queries: provider, data type, a fixed
            // true, then the last update time at the end rather than first.
            methodPayload.IdsToUpdate = await _misakaNetworkManager.InvokeMethodOnHubAsync<List<int>?>(
                    MisakaNetworkRequestStrings.RetrieveUpdatedImageIds,
                    methodPayload.Provider.MapToMisakaNetworkProvider(), requestedDataType, true,
                    methodPayload.LastUpdate)
                .ConfigureAwait(false);

            return methodPayload.IdsToUpdate != null;
        }

        return await ProcessRequestFuncWithErrorHandlingAsync(payload as MisakaNetworkBatchIdsToUpdatePayload, Func)
            .ConfigureAwait(false);
    }

    [MisakaNetworkRequest(MisakaNetworkRequestType.BatchSeiyuuData, TicketDirection.Pull)]
    private async Task<bool> GetSeiyuuBatchAsync(IApiPayload payload)
    {
        async Task<bool> Func(MisakaNetworkBatchUpdatePayload<UnifiedSeiyuuData> methodPayload)
        {
            // Seiyuu batch, following the anime and character pattern: a null reply fails the
            // call, while failed entries are logged and left out.
            var data = await _misakaNetworkManager.InvokeMethodOnHubAsync<List<UnifiedSeiyuuData>?>(
                    MisakaNetworkRequestStrings.RetrieveSeiyuuBatch,
                    methodPayload.IdsToUpdate, methodPayload.Provider.MapToMisakaNetworkProvider())
                .ConfigureAwait(false);

            if (data is null)
            {
                _logger.Error("An error occurred while retrieving seiyuu batch from the MisakaNetwork. No data was retrieved");
                methodPayload.ErrorDetails = StaticStrings.NoDataReceived;
                return false;
            }

            var failedEntries = data
                .Where(x => x.RetrievalStrategy is RetrievalStrategy.FailedDataRetrieval
                    or RetrievalStrategy.FileTransferFailed)
                .ToList();

            if (failedEntries.Count > 0)
                _logger.Warning("{FailedEntries} of the requested batch had no data or errors",
                    failedEntries.Count);

            methodPayload.UpdatedEntries.AddRange(data.Except(failedEntries));
            return true;
        }

        return await ProcessRequestFuncWithErrorHandlingAsync(payload as MisakaNetworkBatchUpdatePayload<UnifiedSeiyuuData>, Func)
            .ConfigureAwait(false);
    }

    [MisakaNetworkRequest(MisakaNetworkRequestType.GetSeiyuuBatchIds, TicketDirection.Pull)]
    private async Task<bool> GetSeiyuuIdsAsync(IApiPayload payload)
    {
        async Task<bool> Func(MisakaNetworkBatchIdsToUpdatePayload methodPayload)
        {
            // Same id retrieval as the other providers, using the seiyuu hub method. Only a null
            // reply fails.
            methodPayload.IdsToUpdate = await _misakaNetworkManager.InvokeMethodOnHubAsync<List<int>?>(
                    MisakaNetworkRequestStrings.RetrieveUpdatedSeiyuuIds,
                    methodPayload.LastUpdate, methodPayload.Provider.MapToMisakaNetworkProvider())
                .ConfigureAwait(false);

            return methodPayload.IdsToUpdate != null;
        }

        return await ProcessRequestFuncWithErrorHandlingAsync(payload as MisakaNetworkBatchIdsToUpdatePayload, Func)
            .ConfigureAwait(false);
    }

    [MisakaNetworkRequest(MisakaNetworkRequestType.UpdatedAnidbTitles, TicketDirection.Pull)]
    private async Task<bool> GetTitleBatchIdsAsync(IApiPayload payload)
    {
        async Task<bool> Func(MisakaNetworkBatchIdsToUpdatePayload methodPayload)
        {
            // Title ids are queried by last update alone, with no provider, matching the
            // provider-less title batch above.
            methodPayload.IdsToUpdate = await _misakaNetworkManager.InvokeMethodOnHubAsync<List<int>?>(
                    MisakaNetworkRequestStrings.RetrieveUpdatedTitleIds, methodPayload.LastUpdate)
                .ConfigureAwait(false);

            return methodPayload.IdsToUpdate != null;
        }

        return await ProcessRequestFuncWithErrorHandlingAsync(payload as MisakaNetworkBatchIdsToUpdatePayload, Func)
            .ConfigureAwait(false);
    }


    #endregion

    #region Push Methods

    // Push api methods
    [MisakaNetworkRequest(MisakaNetworkRequestType.PushProviderAnimeMappings, TicketDirection.Push)]
    private async Task<bool> PushMappingBatchToMisakaNetwork(IApiPayload payload)
    {
        // Sends the whole list and returns the hub's bool unchanged. A false reply leaves
        // ErrorDetails untouched, and only an exception fills it, through the wrapper.
        async Task<bool> Func(MisakaNetworkBatchPushPayload<UnifiedAnimeMapping> methodPayload) =>
            await _misakaNetworkManager.InvokeMethodOnHubAsync<bool>(MisakaNetworkRequestStrings.PushMappingBatch,
                methodPayload.EntriesToPush).ConfigureAwait(false);

        return await ProcessRequestFuncWithErrorHandlingAsync(payload as MisakaNetworkBatchPushPayload<UnifiedAnimeMapping>, Func)
            .ConfigureAwait(false);
    }

    [MisakaNetworkRequest(MisakaNetworkRequestType.PushProviderAnimeMapping, TicketDirection.Push)]
    private async Task<bool> PushMappingToTheMisakaNetwork(IApiPayload payload)
    {
        // Shares the batch payload type but sends only the first entry, so later entries are not
        // pushed. An empty list throws on the index, which the wrapper records as
        // FileTransferFailed with the message before returning false.
        async Task<bool> Func(MisakaNetworkBatchPushPayload<UnifiedAnimeMapping> methodPayload) =>
            await _misakaNetworkManager.InvokeMethodOnHubAsync<bool>(MisakaNetworkRequestStrings.PushMapping,
                methodPayload.EntriesToPush[0]).ConfigureAwait(false);

        return await ProcessRequestFuncWithErrorHandlingAsync(payload as MisakaNetworkBatchPushPayload<UnifiedAnimeMapping>, Func)
            .ConfigureAwait(false);
    }
    #endregion

    #endregion
}
