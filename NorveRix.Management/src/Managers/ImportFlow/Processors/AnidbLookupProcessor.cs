/*
 * Checks that an import payload carries target, AniDB and provider details, then passes them to
 * the global cache to update the stored collection-file record. The cache's success flag becomes
 * the step status, and its message is logged on failure. Nothing is sent to AniDB here.
 */
using System.Threading.Tasks;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.FileProcessing.ImportFlow.Payloads;
using NorveRix.Models.FileProcessing.Payloads.Components;
using NorveRix.Models.Interfaces;
using Serilog;

namespace NorveRix.Management.Managers.ImportFlow.Processors;

public class AnidbLookupProcessor : ITicketProcessor
{
    private readonly IGlobalCache _globalCache;
    private readonly ILogger _logger;

    public AnidbLookupProcessor(IGlobalCache globalCache, ILogger logger)
    {
        _globalCache = globalCache;
        // ForContext tags every Serilog entry from this processor with its class as the source
        // context.
        _logger = logger.ForContext<AnidbLookupProcessor>();
    }

    public FileProcessingStep ProcessorStep => FileProcessingStep.AnidbLookup;

    public async Task<ProcessingStepStatus> ProcessStepAsync(ProcessingTicket ticket)
    {
        // A payload that is not an IFileAddPayload throws; every other problem returns Failed.
        if (ticket.Payload is not IFileAddPayload typedPayload)
        {
            throw new System.InvalidOperationException("Ticket payload is not compatible with FileCopy");
        }

        // The checks run in order and stop at the first missing piece, which is written both to
        // Serilog, with the source path, and to the ticket log.
        if (typedPayload.TargetDetails is null)
        {
            _logger.Warning("TargetDetails is empty for {FilePath}", typedPayload.SourceFilePath);
            ticket.Log.AddEntry(OperationState.Error, ProcessorStep, "TargetDetails for payload is empty");
            return ProcessingStepStatus.Failed;
        }

        if (typedPayload.AnidbFileDetails is null)
        {
            _logger.Warning("AnidbFileDetails is empty for {FilePath}", typedPayload.SourceFilePath);
            ticket.Log.AddEntry(OperationState.Error, ProcessorStep, "AnidbFileDetails is empty");
            return ProcessingStepStatus.Failed;
        }

        if (typedPayload.ProviderDetails is null)
        {
            _logger.Warning("Provider details is empty for {FilePath}", typedPayload.SourceFilePath);
            ticket.Log.AddEntry(OperationState.Error, ProcessorStep, "ProviderDetails is empty");
            return ProcessingStepStatus.Failed;
        }

        return await HandleFileUpdateAsync(ticket, typedPayload, typedPayload.AnidbFileDetails, typedPayload.ProviderDetails, typedPayload.TargetDetails).ConfigureAwait(false);
    }

    private async Task<ProcessingStepStatus> HandleFileUpdateAsync(ProcessingTicket ticket, IFileAddPayload payload, AnidbImportFileDetails anidbImportFileDetails, ProviderAnimeDetails providerAnimeDetails, TargetDetails targetDetails)
    {
        // The key is ticket.FilePath, not the payload's source path, and only AnimeId is taken
        // from the provider details. The call returns a flag and a message.
        var (isUpdated, message) = await _globalCache.UpdateCollectionFileAsync(ticket.FilePath, payload, anidbImportFileDetails, targetDetails, providerAnimeDetails.AnimeId).ConfigureAwait(false);
        if (isUpdated)
        {
            ticket.Log.AddEntry(OperationState.Ok, ProcessorStep, "AniDB data update completed");
            return ProcessingStepStatus.Success;
        }

        // The cache's message becomes the ticket's error entry text.
        ticket.Log.AddEntry(OperationState.Error, ProcessorStep, message);
        return ProcessingStepStatus.Failed;
    }
}
