/*
 * Holds the shared logic for import steps that make sure a provider's anime data is current.
 * Subclass hooks confirm that the payload holds provider data and supply the provider id. The id
 * is then claimed, so that in this instance only the first ticket per id goes further. That ticket
 * asks the anime cache whether an update is due and, if so, requests the anime through the API
 * manager. A failed request ends in Skip.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.Interfaces;
using Serilog;

namespace NorveRix.Management.Managers.ImportFlow.Processors;

public abstract class AnimeProcessorBase
{
    private readonly IAnimeCache _animeCache;
    private readonly IApiManager _apiManager;
    private readonly ILogger _logger;
    private readonly DataProviders _provider;
    private readonly object _importLock = new();
    /// <summary>
    /// Anime ids already claimed by this instance. Nothing removes entries, so a repeated id
    /// returns Success without another cache check for as long as the instance lives.
    /// </summary>
    private readonly ConcurrentDictionary<int, bool> _providerRetrievals;

    protected AnimeProcessorBase(ILogger logger, IApiManager apiManager, IAnimeCache animeCache, DataProviders provider,
        FileProcessingStep processorStep)
    {
        ProcessorStep = processorStep;
        _logger = logger;
        _apiManager = apiManager;
        _animeCache = animeCache;
        _provider = provider;
        _providerRetrievals = new ConcurrentDictionary<int, bool>();
    }

    public FileProcessingStep ProcessorStep { get; }

    public async Task<ProcessingStepStatus> ProcessStepAsync(ProcessingTicket ticket)
    {
        if (ticket.Payload is not IFileAddPayload typedPayload)
        {
            throw new InvalidOperationException($"Ticket payload is not compatible with {_provider} anime retrieval");
        }

        if (!HasProviderData(typedPayload))
        {
            ticket.Log.AddEntry(OperationState.Error, ProcessorStep, $"No {_provider} details are available for the file");
            _logger.Warning("Payload does not contain {Provider} anime details for the file {FilePath}", _provider,
                typedPayload.SourceFilePath);
            return ProcessingStepStatus.Skip;
        }

        var providerId = GetProviderId(typedPayload);

        // TryAdd is true only for the first caller with a given id. For example, when two tickets
        // for anime 123 run together, the second logs that the data was already requested and
        // returns Success. The id stays claimed even if the first ticket's request later fails.
        lock (_importLock)
        {
            if (!_providerRetrievals.TryAdd(providerId, true))
            {
                ticket.Log.AddEntry(OperationState.Information, ProcessorStep,
                    $"{_provider} anime data has already been requested");
                _logger.Verbose("{Provider} anime data has already been requested for {AnimeId}",
                    _provider, providerId);
                return ProcessingStepStatus.Success;
            }
        }

        if (await _animeCache.CheckIfAnimeRequiredUpdateAsync(providerId, _provider).ConfigureAwait(false))
        {
            return await RequestProviderAnimeUpdateAsync(ticket, typedPayload, providerId).ConfigureAwait(false);
        }

        ticket.Log.AddEntry(OperationState.Information, ProcessorStep, $"{_provider} anime retrieval is not required");
        _logger.Verbose("{Provider} anime retrieval is not required for {AnimeId}", _provider, providerId);
        return ProcessingStepStatus.Success;
    }

    private async Task<ProcessingStepStatus> RequestProviderAnimeUpdateAsync(ProcessingTicket ticket,
        IFileAddPayload payload, int providerId)
    {
        // The description joins the id with the payload's title, and the title is empty when no
        // provider details exist. For example, anime 123 with no title gives "123 - ".
        if (!await _apiManager.RetrieveAnimeFromMisakaNetwork(_provider, providerId,
                TicketPriority.UserInteraction,
                $"{providerId} - {payload.ProviderDetails?.Title ?? string.Empty}", false).ConfigureAwait(false))
        {
            _logger.Error("An error occured while retrieving updated {Provider} anime from the MisakaNetwork for {AnimeId}", _provider, providerId);
            ticket.Log.AddEntry(OperationState.Error, ProcessorStep, $"An error occured while retrieving {_provider} anime data");
            return ProcessingStepStatus.Skip;
        }

        ticket.Log.AddEntry(OperationState.Ok, ProcessorStep, $"{_provider} anime data successfully retrieved");
        return ProcessingStepStatus.Success;
    }

    /// <summary>
    /// Supplies the id used for both deduplication and the update check. It is read only after
    /// HasProviderData returned true.
    /// </summary>
    protected abstract int GetProviderId(IFileAddPayload payload);
    protected abstract bool HasProviderData(IFileAddPayload payload);
}
